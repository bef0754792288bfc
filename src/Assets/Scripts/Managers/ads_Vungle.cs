/*
 * Component that only holds an AdsManager reference set in the inspector.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Managers/ads_Vungle")]
public class ads_Vungle : MonoBehaviour
{
	public AdsManager	m_adsMgr;
}

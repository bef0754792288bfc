/*
 * Component that only holds an AdsManager reference set in the inspector.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Managers/ads_Admob")]
public class ads_Admob : MonoBehaviour
{
	public AdsManager	m_adsMgr;
}

/*
 * Component that only holds an AdsManager reference set in the inspector.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Managers/ads_Flurry")]
public class ads_Flurry : MonoBehaviour
{
	public AdsManager	m_adsMgr;
}

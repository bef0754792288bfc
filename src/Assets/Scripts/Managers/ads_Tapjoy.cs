/*
 * Component that holds an AdsManager reference; its one method forwards to
 * TapjoyPlugin.ShowOffers.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/Managers/ads_Tapjoy")]
public class ads_Tapjoy : MonoBehaviour
{
	public AdsManager	m_adsMgr;

	// 오퍼월 표시.
	public void TapShowoffers()
	{
		TapjoyPlugin.ShowOffers();
	}
}

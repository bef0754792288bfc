/*
 * Popup with a close button and two ad buttons: the offer button calls AdsRndChoose on the current
 * scene's AdsManager and the video button calls VungleView. Both do nothing unless the current
 * scene is a GameScene with an ads object.
 */
using UnityEngine;

public class FreeShopPopup : MovablePopupBase
{
	private GameObject m_FreeShopPopup;
	private GameObject m_OfferBtnObj;
	private GameObject m_VideoBtnObj;

	protected override void FindGameObjects()
	{
		base.FindGameObjects();

		m_FreeShopPopup = LoadPopupPrefab("FreeShopPopup");

		SetButtonDele(m_FreeShopPopup, "CloseBtn", ClosePopup);
		m_OfferBtnObj = m_FreeShopPopup.transform.FindChild("FreeShop/OfferBtn").gameObject;
		m_VideoBtnObj = m_FreeShopPopup.transform.FindChild("FreeShop/VideoBtn").gameObject;

		m_OfferBtnObj.AddComponent<SimpleButtonDeleWithLock>().m_OnButtonClick = OnOfferBtnClick;
		m_VideoBtnObj.AddComponent<SimpleButtonDeleWithLock>().m_OnButtonClick = OnVideoBtnClick;
	}

	private void OnOfferBtnClick()
	{
		AdsManager adsMgr = GetAdsManager();

		if (adsMgr != null)
		{
			adsMgr.AdsRndChoose();
		}
	}

	private void OnVideoBtnClick()
	{
		AdsManager adsMgr = GetAdsManager();

		if (adsMgr != null)
		{
			adsMgr.VungleView();
		}
	}

	private AdsManager GetAdsManager()
	{
		GameScene gameScene = GL.Inst.SceneMgr.CurrScene as GameScene;

		if (gameScene == null || gameScene.m_AdsManager == null)
		{
			return null;
		}

		// GetComponent can still give null if that object has no AdsManager, which both click
		// handlers then skip.
		return gameScene.m_AdsManager.GetComponent<AdsManager>();
	}
}

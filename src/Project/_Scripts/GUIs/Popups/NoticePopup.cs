/*
 * Notice popup that loads the NoticePopup prefab, wires its close button and, once shown, fills
 * the message text, starts an image load when a URL is set and hands the banner objects to the
 * event manager. Callers set m_NoticeMessage, m_NoticeImgUrl and the reward delegate before
 * LateLoadPopup runs, because that is when they are read.
 */
using UnityEngine;
using System;

public class NoticePopup : MovablePopupBase
{
	public string m_NoticeMessage;
	public string m_NoticeImgUrl;

	private GameObject m_NoticePopup;
	private GameObject m_MessageTextObj;
	private GameObject m_ImageObj;
	private GameObject m_BannerObj;
	private GameObject m_BannerImgObj;

	private Action m_RewardCallBack;

	public override void LateLoadPopup ()
	{
		// Filled before the base call, which plays the open sound.
		SetUIDatas();
		base.LateLoadPopup();
	}

	// 공지의 배너 이벤트 보상을 받았을때 호출된다
	public void SetRewardDelegate(Action dele)
	{
		m_RewardCallBack = dele;
	}

	protected override void FindGameObjects ()
	{
		base.FindGameObjects();

		m_NoticePopup = LoadPopupPrefab("NoticePopup");

		SetButtonDele(m_NoticePopup, "CloseBtn", ClosePopup);
		m_MessageTextObj = m_NoticePopup.transform.FindChild("Notice/MessageText").gameObject;
		m_ImageObj = m_NoticePopup.transform.FindChild("Notice/Image").gameObject;
		m_BannerObj = m_NoticePopup.transform.FindChild("Banner").gameObject;
		m_BannerImgObj = m_NoticePopup.transform.FindChild("Banner/Image").gameObject;
	}

	private void SetUIDatas()
	{
		// A null message shows as empty text.
		m_MessageTextObj.GetComponent<SpriteText>().Text = (m_NoticeMessage != null) ? m_NoticeMessage : string.Empty;

		if (string.IsNullOrEmpty(m_NoticeImgUrl) == false)
		{
			m_ImageObj.AddComponent<SimpleImageLoader>().m_Url = m_NoticeImgUrl;
		}

		// The delegate is handed over before CheckEvent, so the banner event can use it.
		GL.Inst.EventMgr.SetRewardDelegate(m_RewardCallBack);
		GL.Inst.EventMgr.CheckEvent(ChocoEventActionType.Notice, new object[] { m_BannerObj, m_BannerImgObj });
	}
}

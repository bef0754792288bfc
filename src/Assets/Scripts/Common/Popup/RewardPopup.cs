/*
 * Shows one gift, with its type, count and icon, plus an optional title and message, and credits
 * it to the player when the popup is destroyed. Callers set GiftType, GiftCount and, if wanted,
 * TitleText and MessageText before LateLoadPopup fills the UI. Unless GiftFlag is already true,
 * DestroyPopup runs GiveReward, which adds the count to the matching PlayerData currency and then
 * sets the flag, so a second destroy cannot credit the gift twice.
 */
using UnityEngine;
using System;

public class RewardPopup : MovablePopupBase {
	private const string DEFAULT_TITLE_TEXT	= "Reward!";
	private const string GIFT_TEXT			= "{0} x {1}";
	/// <summary>
	/// Icons load from Resources at this path plus the gift type name; for example, Cacao gives
	/// Textures/Popup/Reward/Cacao.
	/// </summary>
	private const string GIFTICON_RES_PATH	= "Textures/Popup/Reward/";
	
	private GameObject		m_TitleTextObj;
	private GameObject		m_MessageTextObj;
	private GameObject		m_GiftTextObj;
	private GameObject		m_GiftIconObj;
	
	private RewardGiftType	m_GiftType;
	private int				m_GiftCount;
	private bool			m_GiftFlag;
	private string			m_TitleText;
	private string			m_MessageText;
	
	public RewardGiftType GiftType {
		get { return this.m_GiftType; }
		set { this.m_GiftType = value; }
	}
	
	public int GiftCount {
		get { return this.m_GiftCount; }
		set { this.m_GiftCount = value; }
	}
	
	// true : the caller has already given the gift.
	public bool GiftFlag {
		get { return this.m_GiftFlag; }
		set { this.m_GiftFlag = value; }
	}
	
	public string TitleText {
		get { return this.m_TitleText; }
		set { this.m_TitleText = value; }
	}
	
	public string MessageText {
		get { return this.m_MessageText; }
		set { this.m_MessageText = value; }
	}
	
	public override void LateLoadPopup() {
		this.SetUIData();
		base.LateLoadPopup();
	}
	
	// the gift is credited however the popup closes (its buttons, Escape, or DestroyAllPopup of the game).
	public override void DestroyPopup () {
		if (this.m_GiftFlag == false) {
			this.GiveReward();
		}
		base.DestroyPopup();
	}
	
	public void SetDelegate (Action dele) {
		// Sets m_DestroyCallBack, a field of the base class, not a field of this popup.
		this.m_DestroyCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		GameObject rewardPopup = this.LoadPopupPrefab("RewardPopup");
		this.m_TitleTextObj		= rewardPopup.transform.FindChild("Reward/Title").gameObject;
		this.m_MessageTextObj	= rewardPopup.transform.FindChild("Reward/Message").gameObject;
		this.m_GiftTextObj		= rewardPopup.transform.FindChild("Reward/Gift/Text").gameObject;
		this.m_GiftIconObj		= rewardPopup.transform.FindChild("Reward/Gift/Icon").gameObject;
		this.SetButtonDele(rewardPopup, "Reward/BtnOk", this.ClosePopup);
		this.SetButtonDele(rewardPopup, "CloseBtn", this.ClosePopup);
	}
	
	private void SetUIData () {
		// A null or empty title falls back to "Reward!", and a null message becomes empty. The
		// gift line reads, for example, "Choco x 10".
		this.m_TitleTextObj.GetComponent<SpriteText>().Text =
				string.IsNullOrEmpty(this.m_TitleText) ? DEFAULT_TITLE_TEXT : this.m_TitleText;
		this.m_MessageTextObj.GetComponent<SpriteText>().Text =
				(this.m_MessageText != null) ? this.m_MessageText : string.Empty;
		this.m_GiftTextObj.GetComponent<SpriteText>().Text =
				string.Format(GIFT_TEXT, this.m_GiftType, this.m_GiftCount);
		
		Texture2D giftTex = Resources.Load(GIFTICON_RES_PATH + this.m_GiftType.ToString()) as Texture2D;
		GL.Inst.SetSpriteToImage(this.m_GiftIconObj.GetComponent<SimpleSprite>(), giftTex);
	}
	
	private void GiveReward () {
		PlayerData pData = DM.Inst.PlayerData;
		
		switch (this.m_GiftType) {
		// Choco credits PlayerData.Coin. None matches no case and adds nothing, but the flag is
		// still set below.
		case RewardGiftType.Choco:
			pData.Coin += this.m_GiftCount;
			break;
		case RewardGiftType.Cacao:
			pData.Cacao += this.m_GiftCount;
			break;
		case RewardGiftType.Shake:
			pData.Shake += this.m_GiftCount;
			break;
		}
		
		this.m_GiftFlag = true;
	}
}

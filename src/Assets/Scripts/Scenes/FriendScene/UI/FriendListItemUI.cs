/*
 * A row in the friend ranking list. The owner sets m_FriendScene and m_FriendData right after
 * adding the component, and Start then finds the child objects and fills in rank, level, name,
 * score, icons and profile image from that data and from textures held by FriendScene. The gift
 * button state is worked out from the friend's last gift time and reset period, so the countdown
 * text changes on each refresh. GetRank, GetScore and OnGiftBtnClick are virtual so a subclass can
 * rank by another value.
 */
using UnityEngine;
using System;
using System.Collections;

[AddComponentMenu("Project/Scenes/FriendScene/UI/FriendListItemUI")]
public class FriendListItemUI : MonoBehaviour
{
	#region CONST_PRIVATE

	/// <summary>
	/// Hours are not wrapped at 24, because UpdateButtonState passes total hours; for example, 25.5
	/// hours left prints 25:30:00.
	/// </summary>
	private const string GIFT_TIME_FORMAT = "{0:00}:{1:00}:{2:00}";

	#endregion
	#region INSTANCE_VAILABLE

	public FriendScene 			m_FriendScene;
	public FriendData			m_FriendData;

	#endregion
	#region PRIVATE

	private GameObject			m_BGSpriteObj;				// 배경 게임오브젝트
	private GameObject			m_ImageObj;					// 프로필 이미지 게임오브젝트
	private GameObject			m_CrownObj;					// 왕관 게임오브젝트
	private GameObject			m_GiftBtnObj;				// 선물 보내기 버튼 게임오브젝트

	private SimpleSprite		m_ImageSprite;
	private SimpleSprite		m_CrownSprite;
	private SpriteText			m_RankText;
	private SimpleSprite		m_RankSprite;
	private SpriteText			m_LevelText;
	private SimpleSprite		m_LevelSprite;
	private SpriteText			m_NickNameText;
	private SpriteText			m_ScoreText;
	private UIButton			m_GiftBtn;
	private SpriteText			m_GiftTimeText;				// 초코 선물 남은 시간

	#endregion

	#region UNITY_FUNCTION

	protected void Start()
	{
		FindGameObjects();
		SetListItemUI();

		// UpdateButtonState is handed to a SimpleTimer with a 1.0 interval so the countdown can
		// refresh while the row exists.
		SimpleTimer timer = gameObject.AddComponent<SimpleTimer>();
		timer.m_Interval = 1.0f;
		timer.m_Delegate = UpdateButtonState;
	}

	#endregion
	#region PUBLIC

	// 선물 보내기 버튼 상태를 갱신한다 (남은 시간, 메시지 차단)
	public void UpdateButtonState()
	{
		// The method is public, and m_GiftBtn is set only in FindGameObjects, so a call that
		// arrives before Start does nothing.
		if(m_GiftBtn == null)
		{
			return;
		}

		float giftLeftSec = GetGiftLeftSec();

		// Checked in priority order: my own row, then a friend who blocks messages, then a running
		// cooldown; only when none of these holds does the gift-ready button appear.
		if(IsMine())
		{
			SetGiftButton(FriendScene.GiftBtnType.MineOff, false);
			m_GiftTimeText.Text = string.Empty;
		}
		else if(m_FriendData.MsgBlocked)
		{
			SetGiftButton(FriendScene.GiftBtnType.FriendOff, false);
			m_GiftTimeText.Text = string.Empty;
		}
		else if(giftLeftSec > 0.0f)
		{
			SetGiftButton(FriendScene.GiftBtnType.FriendOn, true);
			TimeSpan span = TimeSpan.FromSeconds(giftLeftSec);
			// For example, 3000 seconds left gives 00:50:00.
			m_GiftTimeText.Text = string.Format(GIFT_TIME_FORMAT, (int) span.TotalHours, span.Minutes, span.Seconds);
		}
		else
		{
			SetGiftButton(FriendScene.GiftBtnType.FriendChocoOn, true);
			m_GiftTimeText.Text = string.Empty;
		}
	}

	#endregion
	#region PRIVATE

	private void FindGameObjects()
	{
		m_BGSpriteObj	= gameObject.transform.FindChild("BGSprite").gameObject;
		m_ImageObj		= gameObject.transform.FindChild("Image/ImageArea").gameObject;
		m_CrownObj		= gameObject.transform.FindChild("Image/Crown").gameObject;
		m_GiftBtnObj	= gameObject.transform.FindChild("GiftBtn").gameObject;

		m_ImageSprite	= m_ImageObj.GetComponent<SimpleSprite>();
		m_CrownSprite	= m_CrownObj.GetComponent<SimpleSprite>();
		m_RankText		= gameObject.transform.FindChild("Rank/RankText").gameObject.GetComponent<SpriteText>();
		m_RankSprite	= gameObject.transform.FindChild("Rank/RankSprite").gameObject.GetComponent<SimpleSprite>();
		m_LevelText		= gameObject.transform.FindChild("Level/LevelText").gameObject.GetComponent<SpriteText>();
		m_LevelSprite	= gameObject.transform.FindChild("Level/LevelSprite").gameObject.GetComponent<SimpleSprite>();
		m_NickNameText	= gameObject.transform.FindChild("Texts/NickName").gameObject.GetComponent<SpriteText>();
		m_ScoreText		= gameObject.transform.FindChild("Texts/Score").gameObject.GetComponent<SpriteText>();
		m_GiftBtn		= m_GiftBtnObj.GetComponent<UIButton>();
		m_GiftTimeText	= m_GiftBtnObj.transform.FindChild("Time").gameObject.GetComponent<SpriteText>();

		m_GiftBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = OnGiftBtnClick;
	}

	private void SetListItemUI()
	{
		// Only my own row swaps its background texture.
		if(IsMine())
		{
			m_BGSpriteObj.renderer.material.mainTexture = m_FriendScene.MyRankBGTexture;
		}

		m_RankText.Text = GetRank().ToString();
		m_LevelText.Text = m_FriendData.Level.ToString();
		m_NickNameText.Text = m_FriendData.NickName;
		m_ScoreText.Text = GetScore().ToString();

		SetRankIcon(GetRank());
		SetLevelIcon(m_FriendData.Level);
		SetProfileImage();
		UpdateButtonState();
	}

	protected virtual int GetRank()
	{
		return m_FriendData.ScoreRank;
	}

	protected virtual int GetScore()
	{
		return m_FriendData.Score;
	}

	protected bool IsMine()
	{
		return m_FriendData.ID == DM.Inst.PlayerData.ID;
	}

	private float GetGiftLeftSec()
	{
		// GiftUpdatedTime holds a DateTime in ToBinary form; the result is GiftResetSec minus the
		// seconds elapsed, e.g. 3600 - 600 = 3000, and it turns negative once the period has
		// passed.
		TimeSpan span = DateTime.Now - DateTime.FromBinary(m_FriendData.GiftUpdatedTime);
		return m_FriendData.GiftResetSec - (float) span.TotalSeconds;
	}

	private void SetGiftButton(FriendScene.GiftBtnType type, bool enable)
	{
		m_GiftBtn.renderer.material.mainTexture = m_FriendScene.GetGiftBtnTexture(type);
		m_GiftBtn.SetControlState(enable ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
	}

	protected virtual void OnGiftBtnClick()
	{
		// My own row and blocked friends never send a gift, which matches their disabled button
		// states.
		if(IsMine() || m_FriendData.MsgBlocked)
		{
			return;
		}

		m_FriendScene.SendGift(m_FriendData, this);
	}

	// 순위 아이콘과 1~3위 왕관
	private void SetRankIcon(int rank)
	{
		try
		{
			// RankTextures is indexed by the rank itself; a rank outside the array, including a
			// negative one, throws and falls back to texture 0.
			m_RankSprite.renderer.material.mainTexture = m_FriendScene.RankTextures[rank];
		}
		catch (IndexOutOfRangeException e)
		{
			e.ToString();
			m_RankSprite.renderer.material.mainTexture = m_FriendScene.RankTextures[0];
		}

		// Ranks from 1 to CrownTextures.Length show a crown taken from index rank - 1, so rank 2
		// uses CrownTextures[1]; any other rank hides the crown.
		bool hasCrown = (rank >= 1 && rank <= m_FriendScene.CrownTextures.Length);
		m_CrownObj.SetActiveRecursively(hasCrown);
		if(hasCrown)
		{
			m_CrownSprite.renderer.material.mainTexture = m_FriendScene.CrownTextures[rank - 1];
		}
	}

	private void SetLevelIcon(int level)
	{
		// One texture covers each ten levels, clamped to the last: with 21 textures, level 37 uses
		// index 3 and level 250 uses index 20.
		int textureIndex = level / 10;
		if(textureIndex >= m_FriendScene.LevelTextures.Length)
		{
			textureIndex = m_FriendScene.LevelTextures.Length - 1;
		}
		m_LevelSprite.renderer.material.mainTexture = m_FriendScene.LevelTextures[textureIndex];
	}

	private void SetProfileImage()
	{
		// A picture already cached on FriendData is reused; otherwise one is downloaded only when
		// a URL exists, and a row with neither keeps the prefab image.
		if(m_FriendData.Picture != null)
		{
			m_ImageSprite.renderer.material.mainTexture = m_FriendData.Picture;
		}
		else if(string.IsNullOrEmpty(m_FriendData.PictureUrl) == false)
		{
			StartCoroutine(LoadProfileImage());
		}
	}

	private IEnumerator LoadProfileImage()
	{
		// The coroutine runs on this component, so destroying the row stops it; a failed download
		// leaves the image unchanged.
		WWW www = new WWW(m_FriendData.PictureUrl);
		yield return www;

		if(www.isDone && www.error == null)
		{
			m_FriendData.LoadProfileImage(m_ImageSprite, www, true);
		}
	}

	#endregion
}

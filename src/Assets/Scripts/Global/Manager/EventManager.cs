/*
 * Runs reward events set up through DM.Inst.GetEventData: a cross banner, a review request, invite
 * counts, an open event and level milestones. CheckEvent sends each action type to its check,
 * which shows a popup and, once the player accepts, a RewardPopup. On Android or iPhone, accepting
 * the banner or the review opens a URL and sets a suspend flag, and OnApplicationPause(false) pays
 * the reward when the app resumes. The completion delegates call the one-shot m_RewardCallBack and
 * then, except for invites, save player data. PlayerData flags limit the banner, review and open
 * rewards to one each.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Net;

[AddComponentMenu("Project/Global/Managers/EventManager")]
public class EventManager : MonoBehaviour
{
	private const string BANNER_EVENT_MESSAGE = "Banner Event!";
	private const string REVIEW_EVENT_MESSAGE = "Review Event!";
	private const string OPEN_EVENT_MESSAGE = "Open Event!";
	private const string LEVEL_EVENT_MESSAGE = "Level Event!";
	private const string INVITE_EVENT_MESSAGE = "친구초대 이벤트 진행 중! 친구 {0}명을 초대할 때마다 선물을 드려요!";
	
	/// <summary>
	/// One-shot callback: the first reward completion calls it and sets it to null, so a registered
	/// callback fires for only one reward.
	/// </summary>
	private System.Action m_RewardCallBack;
	
	/// <summary>
	/// Set just before the app leaves for a URL and read when it resumes.
	/// </summary>
	private bool m_GoReviewSuspend;
	private bool m_GoBannerSuspend;
	
	// Use this for initialization
	void Start ()
	{
		m_RewardCallBack = null;
		
		m_GoReviewSuspend = false;
		m_GoBannerSuspend = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnApplicationPause(bool pause)
	{
		// A pause value of false means the app is resuming. Each flag is cleared before its reward
		// runs, so a later resume cannot pay the same reward again.
		if(pause == false)
		{
			if(GL.Inst.IsAndroid() || GL.Inst.IsIPhone())
			{
				if(m_GoReviewSuspend == true)
				{
					m_GoReviewSuspend = false;
					DoReviewReward();
				}
				
				if(m_GoBannerSuspend == true)
				{
					m_GoBannerSuspend = false;
					DoBannerReward();
				}
			}
		}
	}
	
	public void CheckEvent(ChocoEventActionType actionType, object[] param)
	{
		switch(actionType)
		{
		case ChocoEventActionType.Notice:
			CheckBannerEvent(param);
			break;
		case ChocoEventActionType.LevelUp:
			CheckReviewEvent();
			break;
		case ChocoEventActionType.Invite:
			CheckInviteEvent();
			break;
		case ChocoEventActionType.Open:
			CheckOpenEvent();
			break;
		case ChocoEventActionType.Level:
			CheckLevelEvent();
			break;
		}
	}
	
	/// <summary>
	/// Always reports no discount: discountRate is set to 0 and false is returned, whatever the
	/// inputs.
	/// </summary>
	public bool CheckThemeDiscount(ThemeType type, int itemType, ref int discountRate)
	{
		discountRate = 0;
		
		return false;
	}
	
	public void SetRewardDelegate(System.Action dele)
	{
		m_RewardCallBack = dele;
	}
	
	public void AddRewardDelegate(System.Action dele)
	{
		// Add combines with +=, so several delegates all run on the next reward, while
		// SetRewardDelegate replaces them.
		m_RewardCallBack += dele;
	}
	
	
	// Banner Event
	private void CheckBannerEvent(object[] param)
	{
		// param[0] must be the banner GameObject and param[1] its inner image GameObject.
		GameObject bannerObj = (GameObject)param[0];
		GameObject innerImgObj = (GameObject)param[1];
		
		EventData bannerData = DM.Inst.GetEventData(ChocoEventType.CrossBanner);
		
		if(bannerData == null)
		{
			bannerObj.SetActiveRecursively(false);
			innerImgObj.SetActiveRecursively(false);
			return;
		}
		
		// Attach Image Loader Component for Banner Image
		SimpleImageLoader imgLoader = innerImgObj.AddComponent<SimpleImageLoader>();
		// S1Value holds the banner image URL, and S2Value holds the click target opened in
		// OnBannerClick.
		imgLoader.m_Url = bannerData.S1Value;
		
		// Attach Delegate for Banner Click
		SimpleButtonDele btnDele = bannerObj.AddComponent<SimpleButtonDele>();
		btnDele.m_OnButtonClick = OnBannerClick;
		
	}
	
	private void OnBannerClick()
	{
		EventData bannerData = DM.Inst.GetEventData(ChocoEventType.CrossBanner);
		
		if(GL.Inst.IsAndroid() || GL.Inst.IsIPhone())
		{
			// When offline, only an alert is shown; the flag is not set, so no reward follows.
			if(GL.Inst.NetworkMgr.IsNetworkAvailable() == false)
			{
				AlertPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				popup.SetMessageText("Can not connect to the server.");
				return;
			}
			
			// The flag is set before GoURL so that the resume that follows pays the reward.
			m_GoBannerSuspend = true;
			GL.Inst.GoURL(bannerData.S2Value);
		}
		else
		{
			// On other platforms the reward is given at once, with no URL step.
			DoBannerReward();
		}
	}
	
	private void DoBannerReward()
	{
		if(DM.Inst.PlayerData.BannerRewarded == false)
		{
			// The flag is set before the popup appears, so a second click or resume cannot pay the
			// reward twice.
			DM.Inst.PlayerData.BannerRewarded = true;
			
			EventData bannerData = DM.Inst.GetEventData(ChocoEventType.CrossBanner);
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.GiftType = bannerData.RewardType;
			// The banner grants N1Value items, while the review and open events grant N2Value and
			// use N1Value as a level threshold.
			popup.GiftCount = bannerData.N1Value;
			popup.MessageText = BANNER_EVENT_MESSAGE;
			popup.SetDelegate(BannerRewardDelegate);
		}
	}
	
	private void BannerRewardDelegate()
	{
		if(m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
		
		DM.Inst.SaveUpdatePlayerDataWithoutCB();
	}
	
	
	// Review Event
	private void CheckReviewEvent()
	{
		EventData reviewData = DM.Inst.GetEventData(ChocoEventType.Review);
		
		if(reviewData == null) return;
		
		// Shows the popup on each LevelUp once the level is at least N1Value, until ReviewRewarded
		// is set. With N1Value 5, levels 5, 6 and so on all ask. Any popups already open are
		// closed first.
		if(DM.Inst.PlayerData.Level >= reviewData.N1Value && DM.Inst.PlayerData.ReviewRewarded == false) 
		{
			if(GL.Inst.PopupMgr.HasPopup()) 
			{
				GL.Inst.PopupMgr.DestroyAllPopup();
			}
			
			ReviewPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Review) as ReviewPopup;
			popup.SetReviewDelegate(ReviewPopupCallBack);
		}
	}
	
	private void ReviewPopupCallBack(ReviewPopup.ChoiceType choiceType)
	{
		switch(choiceType)
		{
		case ReviewPopup.ChoiceType.Yes:
			
			if(GL.Inst.IsAndroid() || GL.Inst.IsIPhone())
			{
				if(GL.Inst.NetworkMgr.IsNetworkAvailable() == false)
				{
					AlertPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
					popup.SetMessageText("Can not connect to the server.");
					return;
				}
				
				m_GoReviewSuspend = true;
				
				GL.Inst.GoURL(DM.Inst.GetEventData(ChocoEventType.Review).S1Value);
			}
			else
			{
				DoReviewReward();
			}
			break;
		
		case ReviewPopup.ChoiceType.No:
			// No sets the flag without a reward, so the player is never asked again. Later leaves
			// the flag unset, so the next level-up asks again.
			DM.Inst.PlayerData.ReviewRewarded = true;
			break;
		
		case ReviewPopup.ChoiceType.Later:
			break;
		}
	}
	
	private void DoReviewReward()
	{
		if(DM.Inst.PlayerData.ReviewRewarded == false)
		{
			DM.Inst.PlayerData.ReviewRewarded = true;
			
			EventData reviewData = DM.Inst.GetEventData(ChocoEventType.Review);
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.GiftType = reviewData.RewardType;
			popup.GiftCount = reviewData.N2Value;
			popup.MessageText = REVIEW_EVENT_MESSAGE;
			popup.SetDelegate(ReviewRewardDelegate);
		}
	}
	
	private void ReviewRewardDelegate()
	{
		if(m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
		
		DM.Inst.SaveUpdatePlayerDataWithoutCB();
	}
	
	
	// Invite Event
	private void CheckInviteEvent()
	{
		EventData inviteData = DM.Inst.GetEventData(ChocoEventType.Invite);
		
		if(inviteData == null) return;
		
		// Offers a reward when DayInviteCount is a multiple of N1Value. With N1Value 5, counts 0,
		// 5 and 10 qualify. An N1Value of 0 throws DivideByZeroException.
		if(DM.Inst.PlayerData.DayInviteCount % inviteData.N1Value == 0)
		{
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.MessageText = string.Format(INVITE_EVENT_MESSAGE, inviteData.N1Value);
			popup.GiftType = inviteData.RewardType;
			popup.GiftCount = inviteData.N2Value;
			popup.SetDelegate(InviteRewardCallBack);
		}
	}
	
	/// <summary>
	/// Unlike the other completion delegates, this one does not call SaveUpdatePlayerDataWithoutCB.
	/// </summary>
	private void InviteRewardCallBack()
	{
		if(m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
	}
	
	
	// Open Event
	private void CheckOpenEvent()
	{
		// Uses the device's local date and time.
		System.DateTime nowTime = System.DateTime.Now;
		int year = nowTime.Year;
		int month = nowTime.Month;
		int day = nowTime.Day;
		
		EventData openData = DM.Inst.GetEventData(ChocoEventType.Open);

		if(openData == null) return;

		// The level must be in N1Value to N1Value+29 inclusive; with N1Value 10 that is 10 through
		// 39. The local date must also fall in one of two fixed day ranges of a hard-coded month
		// and year, and OpenRewarded must be false.
		if(DM.Inst.PlayerData.Level >= openData.N1Value
		&& DM.Inst.PlayerData.Level <= (openData.N1Value + 29)
		&& year == 2013 && month == 8
		&& ((day >= 2 && day <= 9) || (day >= 23 && day <=30))
		&& DM.Inst.PlayerData.OpenRewarded == false)
		{
			if(GL.Inst.PopupMgr.HasPopup()) 
			{
				GL.Inst.PopupMgr.DestroyAllPopup();
			}
			
			OpenPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Open) as OpenPopup;
			popup.SetOpenDelegate(OpenPopupCallBack);
		}
	}
	
	private void OpenPopupCallBack(OpenPopup.ChoiceType choiceType)
	{
		switch(choiceType)
		{
		// Yes pays at once; No marks the event as rewarded without paying; Later leaves it open
		// for the next check.
		case OpenPopup.ChoiceType.Yes:
			DoOpenReward();
			break;
		
		case OpenPopup.ChoiceType.No:
			DM.Inst.PlayerData.OpenRewarded = true;
			break;
		
		case OpenPopup.ChoiceType.Later:
			break;
		}	
	}
	
	private void DoOpenReward()
	{
		if(DM.Inst.PlayerData.OpenRewarded == false)
		{
			DM.Inst.PlayerData.OpenRewarded = true;
			
			EventData openData = DM.Inst.GetEventData(ChocoEventType.Open);
			RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
			popup.GiftType = openData.RewardType;
			popup.GiftCount = openData.N2Value;
			popup.MessageText = OPEN_EVENT_MESSAGE;
			popup.SetDelegate(OpenRewardDelegate);
		}
	}
	
	private void OpenRewardDelegate()
	{
		if(m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
		
		DM.Inst.SaveUpdatePlayerDataWithoutCB();
	}
	
	
	/// <summary>
	/// Sends a form POST with Base64 forms of GAMEID and the player level, then reads a JSON reply.
	/// GetRequestStream and GetResponse are synchronous, so the calling thread waits for the
	/// server. A result of "True" pays the open reward when rewardType is 1 or the level reward
	/// when it is 2; any other result shows an alert. The loading UI is hidden on every path.
	/// </summary>
	private void EventLevelClient(int rewardType)
	{
		string UUID = string.Empty;
		if(GL.Inst.SceneMgr.CurrSceneType == SceneType.GameScene)
		{
		}
			
		// Encoding.Default depends on the platform, so the bytes turned into Base64 can vary from
		// device to device.
		Encoding encoding = Encoding.Default;
		string PHONENUMBER = DM.Inst.ConfigData.GAMEID;
		byte[] byteValuePHONE = encoding.GetBytes(PHONENUMBER);
		PHONENUMBER = System.Convert.ToBase64String(byteValuePHONE);
			
		string level = DM.Inst.PlayerData.Level.ToString();
			
		byte[] byteValuelevel = encoding.GetBytes(level);
		level = System.Convert.ToBase64String(byteValuelevel);
			

		string postDatas = "phone_number=" + PHONENUMBER + "&level=" + level;
			
		try
		{
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create("http://203.0.113.20:80/event201308/save");
			ASCIIEncoding asciiEncoding = new ASCIIEncoding();
			
			byte[] postData = asciiEncoding.GetBytes(postDatas);
			
			httpWebRequest.Method = "POST";	
        	httpWebRequest.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";
        	httpWebRequest.ContentLength = postData.Length;
			
        	using (Stream dataStream = httpWebRequest.GetRequestStream())
        		dataStream.Write(postData, 0, postData.Length);
			
			HttpWebResponse httpWebReponse = (HttpWebResponse)httpWebRequest.GetResponse();
			using(StreamReader sr = new StreamReader(httpWebReponse.GetResponseStream(),Encoding.UTF8))
			{
				string resultMsg = string.Empty;
				
				string retString = sr.ReadToEnd();
				System.Collections.Generic.Dictionary<string, object> parseJS = JsonUtil.JsonDeserialize(retString);
				
				// A missing "result" key leaves resultMsg empty, which falls through to the alert.
				if(parseJS.ContainsKey("result"))
				{
					resultMsg = parseJS["result"].ToString();
				}
				
				GL.Inst.LoadingUI.Show(false);
				if(resultMsg == "True")
				{
					if(rewardType == 1)
					{
						DoOpenReward();	
					}
					else if(rewardType == 2)
					{
						DoLevelReward();	
					}
				}
				else
				{
					AlertPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
					popup.SetMessageText("이벤트가 종료 되었습니다.");
				}
			}
		}
		catch
		{
			// Any exception from the request, the response or the parsing ends here with a
			// connection alert.
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
			popup.SetMessageText("Can not connect to the server.");
			GL.Inst.LoadingUI.Show(false);
		}
		
	}
	
	
	// Level Event
	private void CheckLevelEvent()
	{
		System.DateTime nowTime = System.DateTime.Now;
		int year = nowTime.Year;
		int month = nowTime.Month;
		int day = nowTime.Day;
		
		EventData levelData = DM.Inst.GetEventData(ChocoEventType.Level);
		
		if(levelData == null) return;
		
		// Shows the popup whenever the level is a multiple of N1Value; with N1Value 10 that is
		// levels 10, 20, 30 and so on. No PlayerData flag is checked here or in DoLevelReward, so
		// each qualifying check offers the reward again.
		if(DM.Inst.PlayerData.Level % levelData.N1Value == 0)
		{
			if(GL.Inst.PopupMgr.HasPopup()) 
			{
				GL.Inst.PopupMgr.DestroyAllPopup();
			}
			
			LevelPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Level) as LevelPopup;
			popup.SetLevelDelegate(LevelPopupCallBack);
		}
		
	}
	
	private void LevelPopupCallBack(LevelPopup.ChoiceType choiceType)
	{
		switch(choiceType)
		{
		// Only Yes pays; No and Later just close the choice.
		case LevelPopup.ChoiceType.Yes:
			Debug.Log("LevelPopupCallBack");
			DoLevelReward();
			break;
		
		case LevelPopup.ChoiceType.No:
			break;
		
		case LevelPopup.ChoiceType.Later:
			break;
		}	
	}
	
	private void DoLevelReward()
	{
		// The gift count is N2Value; N1Value is the level step used in CheckLevelEvent.
		EventData levelData = DM.Inst.GetEventData(ChocoEventType.Level);
		RewardPopup popup = GL.Inst.PopupMgr.ShowPopup(PopupType.Reward) as RewardPopup;
		popup.GiftType = levelData.RewardType;
		popup.GiftCount = levelData.N2Value;
		popup.MessageText = LEVEL_EVENT_MESSAGE;
		popup.SetDelegate(LevelRewardDelegate);
	}
	
	/// <summary>
	/// Same pattern as the other completion delegates: call the one-shot callback once, then save
	/// player data.
	/// </summary>
	private void LevelRewardDelegate()
	{
		if(m_RewardCallBack != null)
		{
			m_RewardCallBack();
			m_RewardCallBack = null;
		}
		
		DM.Inst.SaveUpdatePlayerDataWithoutCB();
	}
}

/*
 * Builds the in-game ranking strip. It picks a window of up to five entries around the player's
 * weekly rank from the friend score list, computes their score and rank ranges, and clones one
 * marker per entry; each marker positions itself from those ranges. The refresh button saves the
 * player's data, requests fresh rankings and rebuilds the strip. It then locks the button for a
 * ten-tick countdown driven by a SimpleTimer component. Start resets every field and does the
 * first build.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[AddComponentMenu("Project/Scenes/GameScene/UI/InGameRanking/RankCompUI")]
public class RankCompUI : MonoBehaviour
{
	public GameScene m_GameScene;
	
	private const string REFRESH_LOADING_TEXT	= "Loading...";
	private const string REFRESH_TIME_TEXT		= "{1:00}초";	
	private	const float REFRESH_INTERVAL		= 10f;
	private const float REFRESH_TIMER_INTERVAL	= 1f;
	
	/// <summary>
	/// With 5, two entries above and two below the player are taken when the list allows.
	/// </summary>
	private readonly int RANK_COMP_COUNT = 5;	// odd number!!
	
	private GameObject m_RankMineObj;
	private GameObject m_RankFriendObj;
	private GameObject m_SettingBtnObj;
	private GameObject m_RefreshBtnObj;
	private GameObject m_KakaoStoryBtnObj;
	
	private UIButton m_RefreshBtn;
	private SimpleTimer m_RefreshTimer;
	
	/// <summary>
	/// Entries shown, keyed by ID, and the marker object cloned for each. Both are rebuilt on every
	/// refresh.
	/// </summary>
	private Dictionary<long,FriendData> m_InGameRankingDict;
	private Dictionary<long,GameObject> m_InGameRankingObjDict;
	
	private int m_MaxScore = 0;
	private int m_MinScore = 0;
	
	private int m_MaxRank = 0;
	private int m_MinRank = 0;
	
	private int m_PrevMyRank = 0;
	
	private float m_RefreshDeltaTime = 0f;
	
	private void Start()
	{
		m_RefreshTimer = null;
		m_InGameRankingDict = null;
		m_InGameRankingObjDict = null;
		
		m_MaxScore = 0;
		m_MinScore = 0;
		
		m_MaxRank = 0;
		m_MinRank = 0;
		
		m_PrevMyRank = 0;
		
		m_RefreshDeltaTime = 0f;
		
		FindGameObjects();
		MakeInGameRankingList();
	}
	
	private void Update()
	{
	}
	
	public int MaxScore
	{
		get { return m_MaxScore; }
	}
	
	public int MinScore
	{
		get { return m_MinScore; }
	}
	
	public int MaxRank
	{
		get { return m_MaxRank; }
	}

	public int MinRank
	{
		get { return m_MinRank; }
	}
	
	public void SetKakaoStoryBtn()
	{
		if( GL.Inst.KakaoMgr.IsKakaoStoryAvailable() == true )
		{
			m_SettingBtnObj.SetActiveRecursively( false );
			m_KakaoStoryBtnObj.SetActiveRecursively( true );
		}
		else
		{
			m_SettingBtnObj.SetActiveRecursively( true );
			m_KakaoStoryBtnObj.SetActiveRecursively( false );
		}
	}
	
	private void FindGameObjects()
	{
		m_SettingBtnObj = base.gameObject.transform.FindChild("SettingBtn").gameObject;
		m_KakaoStoryBtnObj = base.gameObject.transform.FindChild("KakaoStoryBtn").gameObject;
		m_RefreshBtnObj = base.gameObject.transform.FindChild("RefreshBtn").gameObject;
		
		m_RefreshBtn = m_RefreshBtnObj.GetComponent<UIButton>();
		
		// Button callbacks are attached at runtime, so m_GameScene must be assigned before Start.
		m_SettingBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = m_GameScene.ShowSettingPopup;
		m_KakaoStoryBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = m_GameScene.ShowKakaoStory;
		m_RefreshBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.ResetInGameRankingData;
		
		m_RankMineObj = base.gameObject.transform.FindChild("ImageMine").gameObject;
		m_RankFriendObj = base.gameObject.transform.FindChild("ImageFriend").gameObject;
	}
	
	private void MakeInGameRankingList()
	{
		m_InGameRankingDict = new Dictionary<long, FriendData>();
		
		List<FriendData> listScoreRankingFriendList = DM.Inst.PlayerData.AppFriendScoreList;
		
		int iRankCount = listScoreRankingFriendList.Count;
		// Indexing below treats the weekly rank as the player's 1-based position in this list, so
		// rank r is read at index r - 1.
		int iMyRank = DM.Inst.PlayerData.RankWeek;
		
		// With five or fewer entries, every entry is shown.
		if( iRankCount <= RANK_COMP_COUNT )
		{
			foreach( FriendData friendData in listScoreRankingFriendList )
				m_InGameRankingDict.Add( friendData.ID, friendData );
		}
		else
		{
			#region 양쪽 갯수 계산
			int iTopRankCount = ( RANK_COMP_COUNT % 2 == 0 ) ? RANK_COMP_COUNT / 2 - 1 : RANK_COMP_COUNT / 2;
			int iLowRankCount = RANK_COMP_COUNT / 2;
			
			// Near the top, spare slots above move below: with 10 entries and rank 1, top becomes
			// 0 and low becomes 2 + 2 = 4, so indices 0 to 4 are taken.
			if( iMyRank - iTopRankCount < 1 )
			{
				iLowRankCount += iTopRankCount - ( iMyRank - 1 );
				iTopRankCount = iMyRank - 1;
			}
			else if( iMyRank + iLowRankCount > iRankCount )
			{
				// Near the bottom, spare slots below move above: with 10 entries and rank 9, top
				// becomes 2 + 1 = 3 and low becomes 1, so indices 5 to 9 are taken.
				iTopRankCount += iLowRankCount - ( iRankCount - iMyRank );
				iLowRankCount = iRankCount - iMyRank;
			}
			#endregion
			
			#region 리스트에 추가
			FriendData friendDataRank = null;
			
			for( int i = 0; i < iTopRankCount; i++ )
			{
				// Walks from the farthest entry above the player down to the one just above.
				// Dictionary.Add throws if an ID repeats.
				friendDataRank = listScoreRankingFriendList[ iMyRank - 1 - ( iTopRankCount - i ) ];
				m_InGameRankingDict.Add( friendDataRank.ID, friendDataRank );
			}
			
			friendDataRank = listScoreRankingFriendList[ iMyRank - 1 ];
			m_InGameRankingDict.Add( friendDataRank.ID, friendDataRank );
			
			for( int i = 0; i < iLowRankCount; i++ )
			{
				friendDataRank = listScoreRankingFriendList[ iMyRank + i ];
				m_InGameRankingDict.Add( friendDataRank.ID, friendDataRank );
			}
			#endregion
		}
		
		CalcScoreRange();
		CalcRankRange();
		
		// Ranges are computed before the markers are created, because each marker reads them when
		// it starts.
		MakeInGameRankingUIs();
	}
	
	private void MakeInGameRankingUIs()
	{
		if( m_InGameRankingObjDict == null )
		{
			m_InGameRankingObjDict = new Dictionary<long, GameObject>();
		}
		else
		{
			// Markers from the previous build are destroyed first, so a refresh does not stack
			// duplicates.
			foreach( GameObject rankUIObj in m_InGameRankingObjDict.Values )
			{
				Destroy( rankUIObj );
			}
			
			m_InGameRankingObjDict.Clear();
		}
		
		GameObject goRankUI = null;
		RankCompItem rankItem = null;
		
		foreach( long friendId in m_InGameRankingDict.Keys )
		{
			if( friendId == DM.Inst.PlayerData.ID )
			{
				// The player's entry clones the mine template and every other entry clones the
				// friend template. Each clone starts at its template's local position until
				// RankCompItem moves it.
				goRankUI = Instantiate( m_RankMineObj ) as GameObject;
				goRankUI.transform.parent = this.transform;
				
				goRankUI.transform.localPosition = m_RankMineObj.transform.localPosition;
				
				rankItem = goRankUI.AddComponent<RankCompItem>();
				rankItem.m_RankCompUI = this;
				rankItem.m_FriendData = m_InGameRankingDict[ friendId ];
				
				m_InGameRankingObjDict.Add( friendId, goRankUI );
			}
			else
			{
				goRankUI = Instantiate( m_RankFriendObj ) as GameObject;
				goRankUI.transform.parent = this.transform;
				
				goRankUI.transform.localPosition = m_RankFriendObj.transform.localPosition;
				
				rankItem = goRankUI.AddComponent<RankCompItem>();
				rankItem.m_RankCompUI = this;
				rankItem.m_FriendData = m_InGameRankingDict[ friendId ];
	
				m_InGameRankingObjDict.Add( friendId, goRankUI );
			}
		}
	}
	
	private void CalcScoreRange()
	{
		m_MinScore = Int32.MaxValue;
		m_MaxScore = 0;
		
		foreach( FriendData friendData in m_InGameRankingDict.Values )
		{
			m_MinScore = Mathf.Min( m_MinScore, friendData.Score );
			m_MaxScore = Mathf.Max( m_MaxScore, friendData.Score );
		}
	}
	
	private void CalcRankRange()
	{
		m_MinRank = Int32.MaxValue;
		m_MaxRank = 0;
		
		foreach( FriendData friendData in m_InGameRankingDict.Values )
		{
			m_MinRank = Mathf.Min( m_MinRank, friendData.ScoreRank );
			m_MaxRank = Mathf.Max( m_MaxRank, friendData.ScoreRank );
		}
	}
	
	private void ResetInGameRankingData()
	{	
		// The loading overlay stays up until SaveUpdateMyInfoCallBack hides it.
		GL.Inst.LoadingUI.Show( true );
		GL.Inst.NetworkMgr.SaveUpdateMyInfo(DM.Inst.PlayerData, SaveUpdateMyInfoCallBack);		
	}
	
	private void SaveUpdateMyInfoCallBack(SaveUpdateMyInfoCBData cbData)
	{
		GL.Inst.LoadingUI.Show( false );
		
		// Code 0 means success. Only then is the ranking request sent, with the button disabled
		// and showing Loading... until the result arrives.
		if ( cbData.Result.Code == 0 )
		{
			m_RefreshBtn.Text = REFRESH_LOADING_TEXT;
			m_RefreshBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			
			GL.Inst.NetworkMgr.InGameRanking( m_InGameRankingDict, InGameRankingCallBack );
		}
		else 
		{
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
			popup.SetMessageText( cbData.Result.Message );
		}
	}
	
	private void InGameRankingCallBack(InGameRankingCBData cbData)
	{
		if ( cbData.Result.Code == 0 )
		{
			// The rank from before the re-sort is kept so it can be compared with the new one.
			m_PrevMyRank = DM.Inst.PlayerData.RankWeek;
			
			// Re-sorts the friend list before rebuilding, because the window is read by list
			// position.
			DM.Inst.PlayerData.SortFriendScoreList();
			
			MakeInGameRankingList();
			
			InstallRefreshTimer();
			
			m_GameScene.GameUIMgr.UpdateRankUI();
			
			if ( DM.Inst.PlayerData.RankWeek < m_PrevMyRank )
			{
			}
		}
		else
		{
			// On failure the button is re-enabled right away, with no countdown.
			m_RefreshBtn.Text = string.Empty;
			m_RefreshBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			
			AlertPopup popup = GL.Inst.PopupMgr.ShowPopup( PopupType.Alert ) as AlertPopup;
			popup.SetMessageText( cbData.Result.Message );
		}
		
	}
	
	private void InstallRefreshTimer()
	{
		// Any earlier timer is removed so that only one countdown runs.
		if ( m_RefreshTimer != null ) Destroy( m_RefreshTimer );
		
		m_RefreshTimer = base.gameObject.AddComponent<SimpleTimer>();
		m_RefreshTimer.m_Delegate = this.RefreshTimerDele;
		m_RefreshTimer.m_Interval = REFRESH_TIMER_INTERVAL;
		
		// Starts the countdown at 10. Each timer call subtracts 1, so the button re-enables on the
		// tenth call.
		m_RefreshDeltaTime = REFRESH_INTERVAL;
		m_RefreshBtn.Text = string.Empty;
	}
	
	private void RefreshTimerDele()
	{
		m_RefreshDeltaTime--;
		
		m_RefreshBtn.Text = string.Empty;
		
		if ( m_RefreshDeltaTime <= 0f )
		{
			m_RefreshBtn.Text = string.Empty;
			m_RefreshBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			
			// The timer component is removed once the countdown ends. A new one is added only
			// after the next successful refresh.
			Destroy( m_RefreshTimer );
			m_RefreshTimer = null;
		}
	}
}

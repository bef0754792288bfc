/*
 * Holds the local player's state and the rules derived from it. Collection counts feed skill
 * grades: completing a set and calling UseCollection raises that collection's grade, and SetSkill
 * turns grades into gameplay values such as the Choco cap and regen time. SetMission advances
 * mission grades and pays Choco into Coin, refreshing the game UI when a GameScene is current.
 * Friend sorting builds ranked lists from AppFriendDict, and SortFriendLastScoreList relies on the
 * list SortFriendScoreList fills.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

// 플레이어 데이터 : 내 정보, 컬렉션, 테마, 스킬, 미션, 친구 목록.
public class PlayerData
{
	// 레벨 : 레벨 L 까지의 누적 경험치 = EXP_UNIT * L * (L + 1) / 2 (레벨 L 에서 L+1 로 EXP_UNIT * L)
	private const int EXP_UNIT				= 100;
	// 초코 항아리 기본 크기 (GuestNetworkManager 의 시작 초코 50)
	private const int COIN_MAX_BASE			= 50;
	// 초코 1개 생성 주기 기본값 (초) : 종료 안내 "{0:0}분에 1개씩", CoinUI ":{0:00}"
	private const float COIN_REGEN_BASE		= 60f;
	// 하트 타임 기본 시간 (초)
	private const float HEART_TIME_BASE		= 30f;
	/// <summary>
	/// Caps both the grade UseCollection can reach and the grade SkillValue reads.
	/// </summary>
	private const int MAX_SKILL_GRADE		= 5;

	// 미션 단계 g 의 목표 = MISSION_UNITS[id] * (g + 1) (GameScene.m_MissionStr 순서)
	private static readonly int[] MISSION_UNITS = { 1, 100, 100, 100, 10, 10, 10, 10, 1, 5, 5, 5, 1, 10 };
	/// <summary>
	/// Reward is this times the newly reached grade, so grade 1 pays 10 and grade 3 pays 30.
	/// </summary>
	private const int MISSION_REWARD_CHOCO	= 10;

	/// <summary>
	/// Counts indexed as [collection, item]; a set is complete when every item of the row is at
	/// least 1.
	/// </summary>
	private int[,]							m_CollectionCounts;
	/// <summary>
	/// Owned items per theme, kept free of duplicates.
	/// </summary>
	private Dictionary<ThemeType, List<int>>	m_ThemeLists;
	/// <summary>
	/// Item in use per theme; a theme never set reads as 0.
	/// </summary>
	private Dictionary<ThemeType, int>		m_UsedThemeItems;

	public PlayerData()
	{
		NickName = string.Empty;
		PictureUrl = string.Empty;
		Level = 1;

		m_CollectionCounts = new int[(int) CollectionType.Max, (int) CollectionItemType.Max];
		m_ThemeLists = new Dictionary<ThemeType, List<int>>();
		m_UsedThemeItems = new Dictionary<ThemeType, int>();

		// One skill per collection type, with m_ID equal to the type number so FindSkill can match
		// it, all starting at grade 1.
		skills = new List<SkillData>();
		for (int i = 0; i < (int) CollectionType.Max; i++)
		{
			SkillData skill = new SkillData();
			skill.m_ID = i;
			skill.m_Grade = 1;
			skills.Add(skill);
		}

		Missions = new List<MissionData>();
		// One mission per MissionType, starting at grade 0 with score 0.
		for (int i = 0; i < (int) MissionType.Max; i++)
		{
			MissionData mission = new MissionData();
			mission.m_ID = i;
			Missions.Add(mission);
		}

		FriendDict = new Dictionary<long, FriendData>();
		AppFriendDict = new Dictionary<long, FriendData>();
		AppFriendScoreList = new List<FriendData>();
		AppFriendHeartList = new List<FriendData>();
		GiftMessageDict = new Dictionary<long, GiftMessageData>();
	}

	#region 내 정보
	public long ID { get; set; }
	public string NickName { get; set; }
	public string PictureUrl { get; set; }
	public Texture2D Picture { get; set; }
	public bool MsgBlocked { get; set; }
	public bool MsgBlockedKakao { get; set; }

	public int Level { get; set; }
	public int Exp { get; set; }
	/// <summary>
	/// Cumulative exp needed to finish the current level, so level 3 gives 100 * 3 * 4 / 2 = 600.
	/// </summary>
	public int ExpMax { get { return GetMaxExp(Level); } }
	public int Score { get; set; }
	public int LastScore { get; set; }
	public int TotalScore { get; set; }
	public int Coin { get; set; }
	public int Cacao { get; set; }
	public int Shake { get; set; }
	public int ChocoBox { get; set; }
	public float HeartGauge { get; set; }

	public bool ReviewRewarded { get; set; }
	public bool BannerRewarded { get; set; }
	public bool OpenRewarded { get; set; }
	public long LastLogoutTime { get; set; }

	public int ComboRatio_Double { get; set; }
	public int ComboRatio_Triple { get; set; }
	public int ComboRatio_Quadruple { get; set; }
	public int ComboRatio_Excellent { get; set; }
	public int dropChocoBoxCount { get; set; }
	public float BombDeltaTime { get; set; }
	public int UnderGainBomb { get; set; }
	public int UnderTrashBomb { get; set; }

	public int HeartScore { get; set; }
	public float HeartDeltaTime { get; set; }
	public float HeartPlayTime { get; set; }
	public float HeartTime { get; set; }
	public float CoinRegenTime { get; set; }
	public float InGameCoinRegenTime { get; set; }

	public int RankWeek { get; set; }
	public int DayInviteCount { get; set; }
	public int ShakeGiftCount { get; set; }
	public int ChocoBoxGiftCount { get; set; }

	public byte[] InGameData { get; set; }

	public List<SkillData> skills { get; private set; }
	public List<MissionData> Missions { get; private set; }
	#endregion

	#region 레벨, 초코
	// 레벨 level 을 마칠 때까지의 누적 경험치.
	public int GetMaxExp(int level)
	{
		// Level 0 or below needs no exp.
		if (level <= 0)
			return 0;

		// Level 1 gives 100 and level 2 gives 300, a step of 200, which is EXP_UNIT * 2.
		return EXP_UNIT * level * (level + 1) / 2;
	}

	public int CheckCoinMax()
	{
		// The skill value is truncated to int; at Chocochip grade 3 the cap is 50 + 20 = 70.
		return COIN_MAX_BASE + (int) SetSkill(1);
	}

	public float CheckCoinRegenTime()
	{
		// Seconds per Choco; at HeartChoco grade 5 this is 60 - 5 * 4 = 40.
		return SetSkill(0);
	}
	#endregion

	#region 스킬
	// 스킬 값 = 기본값 + 등급 증가분 * (컬렉션 등급 - 1). 스킬 번호 0~8 은 기본 컬렉션 순서.
	public float SetSkill(int skillID)
	{
		// Ids mix literal numbers and SkillType values; any id without a case returns 0.
		switch (skillID)
		{
		case 0:
		case 999:	// 초코 생성 주기 (초)
			return SkillValue(CollectionType.HeartChoco, COIN_REGEN_BASE, -5f);
		case 1:	// 초코 항아리 증가
			return SkillValue(CollectionType.Chocochip, 0f, 10f);
		case (int) SkillType.BigCoinx2CoinSpecialReward:	// 메가 초코 때 추가 초코
			return SkillValue(CollectionType.Donut, 0f, 2f);
		case 3:	// 롱 푸시 거리 (%)
			return SkillValue(CollectionType.Milk, 0f, 10f);
		case 4:	// 롱 푸시 후 초코
			return SkillValue(CollectionType.Waffle, 0f, 2f);
		case 5:	// 성벽 시간 (초)
			return SkillValue(CollectionType.TeddyCupcake, 0f, 2f);
		case (int) SkillType.CocoaDropIncrease:	// 초코 소나기 추가 초코
			return SkillValue(CollectionType.Pudding, 0f, 2f);
		case (int) SkillType.CocoaExpRateIncrease:	// 코코아, 컬렉션 경험치 배수
			return SkillValue(CollectionType.EasterEgg, 0f, 1f);
		case (int) SkillType.BigCoinCrownDropProbability:	// 메가 초코 왕관 : 100 - 값 (%)
			// Grade 1 gives 70 and grade 3 gives 50, so the shown percentage, 100 minus the value,
			// rises from 30 to 50.
			return SkillValue(CollectionType.Cake, 70f, -10f);
		case 10:	// 콤보 보너스 확률 (%)
			return SkillValue(CollectionType.Pizza, 0f, 5f);
		case (int) SkillType.ChestPriceIncrease:	// 옆으로 떨어진 상자 (%)
			return SkillValue(CollectionType.ThemeCookie, 0f, 10f);
		case 13:	// 하트 타임 (초)
			return SkillValue(CollectionType.ThemeXmas, HEART_TIME_BASE, 5f);
		case (int) SkillType.SpecialCoin0CoinDropIncrease:	// 스페셜 코인 추가 초코
			return SkillValue(CollectionType.Crepe, 0f, 2f);
		case 20:	// 하트 게이지 조건 (%)
			return SkillValue(CollectionType.Sandwich, 0f, -5f);
		case 22:	// 타임봄 시간 (초)
			return SkillValue(CollectionType.Mine, 0f, 5f);
		}

		return 0f;
	}

	/// <summary>
	/// Grade 1 yields baseValue, and each grade above it adds gradeValue up to grade 5; a grade of
	/// 0 or below also yields baseValue.
	/// </summary>
	private float SkillValue(CollectionType type, float baseValue, float gradeValue)
	{
		int grade = Math.Min(GetCollectionGrade(type, 1), MAX_SKILL_GRADE);
		return baseValue + gradeValue * Math.Max(0, grade - 1);
	}

	/// <summary>
	/// Falls back to defaultGrade when no skill has this type's id; SkillValue passes 1, which
	/// yields the base value.
	/// </summary>
	public int GetCollectionGrade(CollectionType type, int defaultGrade)
	{
		SkillData skill = FindSkill(type);
		return (skill != null) ? skill.m_Grade : defaultGrade;
	}

	private SkillData FindSkill(CollectionType type)
	{
		foreach (SkillData skill in skills)
		{
			if (skill.m_ID == (int) type)
				return skill;
		}
		return null;
	}
	#endregion

	#region 미션
	// EventMissionType 의 값은 미션 번호 (Mission).
	public void SetMission(EventMissionType type, int count)
	{
		SetMission((int) type, count);
	}

	// 미션 단계를 채우면 다음 단계로 넘어가고 초코를 보상한다.
	public void SetMission(int missionID, int count)
	{
		// Out-of-range ids are ignored, so an unknown mission changes nothing.
		if (missionID < 0 || missionID >= Missions.Count || missionID >= MISSION_UNITS.Length)
			return;

		MissionData mission = Missions[missionID];
		mission.m_Score += count;

		// For a unit of 100, grade 0 needs 100 and grade 1 needs 200; at score 90 plus a count of
		// 50 the total is 140, which clears grade 0.
		int target = MISSION_UNITS[missionID] * (mission.m_Grade + 1);
		if (mission.m_Score < target)
			return;

		// The score resets to 0 rather than carrying the overflow, so in that example 40 is lost,
		// and a single call advances at most one grade.
		mission.m_Score = 0;
		mission.m_Grade++;

		int rewardCount = MISSION_REWARD_CHOCO * mission.m_Grade;
		Coin += rewardCount;

		// Coin changes in every scene, but the UI and effect update only while the current scene
		// is a GameScene.
		GameScene gameScene = (GL.Inst.SceneMgr != null) ? GL.Inst.SceneMgr.CurrScene as GameScene : null;
		if (gameScene != null)
		{
			gameScene.GameUIMgr.UpdateCoinUI();
			// target is the goal of the grade just cleared, computed before the increment.
			gameScene.UpdateMissionFX(missionID, target, (int) RewardGiftType.Choco - 1, rewardCount, mission.m_Grade);
		}
	}
	#endregion

	#region 컬렉션
	// 이번에 더한 아이템으로 세트가 완성되면 true.
	public bool AddCollection(CollectionType type, CollectionItemType itemType, int count)
	{
		if (IsValidCollection(type, itemType) == false)
			return false;

		// Only an item that was at 0 before this call can report completion, so adding duplicates
		// of held items always returns false.
		bool hadItem = m_CollectionCounts[(int) type, (int) itemType] > 0;
		m_CollectionCounts[(int) type, (int) itemType] += count;

		return hadItem == false && IsCollectionComplete(type);
	}

	public void SetCollection(CollectionType type, CollectionItemType itemType, int count)
	{
		// Overwrites the count; an invalid type or item is ignored.
		if (IsValidCollection(type, itemType))
			m_CollectionCounts[(int) type, (int) itemType] = count;
	}

	public int GetCollectionItemCount(CollectionType type, CollectionItemType itemType)
	{
		return IsValidCollection(type, itemType) ? m_CollectionCounts[(int) type, (int) itemType] : 0;
	}

	public void ClearCollection()
	{
		// Zeroes every count; skill grades stay as they are.
		Array.Clear(m_CollectionCounts, 0, m_CollectionCounts.Length);
	}

	// 완성된 세트를 하나 써서 그 컬렉션의 스킬 등급을 올린다.
	public bool UseCollection(CollectionType type)
	{
		if (IsCollectionComplete(type) == false)
			return false;

		// Consumes one of each item in the set.
		for (int i = 0; i < (int) CollectionItemType.Max; i++)
			m_CollectionCounts[(int) type, i]--;

		SkillData skill = FindSkill(type);
		// At grade 5 the set is still consumed and true is returned, but the grade stays.
		if (skill.m_Grade < MAX_SKILL_GRADE)
			skill.m_Grade++;

		return true;
	}

	public bool IsCollectionComplete(CollectionType type)
	{
		// Item A only lets the type pass the range check.
		if (IsValidCollection(type, CollectionItemType.A) == false)
			return false;

		for (int i = 0; i < (int) CollectionItemType.Max; i++)
		{
			if (m_CollectionCounts[(int) type, i] <= 0)
				return false;
		}
		return true;
	}

	private bool IsValidCollection(CollectionType type, CollectionItemType itemType)
	{
		return type >= 0 && type < CollectionType.Max && itemType >= 0 && itemType < CollectionItemType.Max;
	}
	#endregion

	#region 테마
	public void ClearThemeList(ThemeType type)
	{
		// Replaces any list with an empty one, so owned items for that theme are dropped.
		m_ThemeLists[type] = new List<int>();
	}

	public void AddThemeItem(ThemeType type, int item)
	{
		// The list is created on first use.
		if (m_ThemeLists.ContainsKey(type) == false)
			m_ThemeLists[type] = new List<int>();

		if (m_ThemeLists[type].Contains(item) == false)
			m_ThemeLists[type].Add(item);
	}

	public int[] GetThemeList(ThemeType type)
	{
		List<int> items;
		// Returns a copy, so callers cannot change the stored list; an unknown theme gives an
		// empty array.
		return m_ThemeLists.TryGetValue(type, out items) ? items.ToArray() : new int[0];
	}

	public bool HasThemeItem(ThemeType type, int item)
	{
		List<int> items;
		return m_ThemeLists.TryGetValue(type, out items) && items.Contains(item);
	}

	public int GetUsedThemeItem(ThemeType type)
	{
		int item;
		return m_UsedThemeItems.TryGetValue(type, out item) ? item : 0;
	}

	public void SetUsedThemeItem(ThemeType type, int item)
	{
		// Overwrites the previous item for that theme.
		m_UsedThemeItems[type] = item;
	}
	#endregion

	#region 친구
	public Dictionary<long, FriendData> FriendDict { get; private set; }
	public Dictionary<long, FriendData> AppFriendDict { get; private set; }
	public List<FriendData> AppFriendScoreList { get; private set; }
	public List<FriendData> AppFriendHeartList { get; private set; }
	public Dictionary<long, GiftMessageData> GiftMessageDict { get; private set; }

	// 나와 앱 친구를 점수 순으로 정렬하고 주간 순위를 매긴다. (같은 점수는 나를 앞에)
	public void SortFriendScoreList()
	{
		// A fresh entry for the player is built on each call and has its HeartScore copied over.
		FriendData myData = new FriendData(this);
		myData.HeartScore = HeartScore;

		List<FriendData> scoreList = GetAppFriends();
		scoreList.Insert(0, myData);

		AppFriendScoreList.Clear();
		// OrderByDescending is a stable sort, so with the player inserted first, ties keep the
		// player ahead.
		AppFriendScoreList.AddRange(scoreList.OrderByDescending(f => f.Score));

		for (int i = 0; i < AppFriendScoreList.Count; i++)
		{
			// Ranks run 1, 2, 3 in list order, so equal scores still get different ranks; with the
			// player at 500 and friends at 700 and 500, the player ranks 2 and RankWeek becomes 2.
			AppFriendScoreList[i].ScoreRank = i + 1;
			// The player's entry is found by reference, not by ID.
			if (AppFriendScoreList[i] == myData)
				RankWeek = i + 1;
		}
	}

	// 지난 주 점수 순위를 매기고 그 순서의 목록을 준다.
	public List<FriendData> SortFriendLastScoreList()
	{
		// Sorts a copy, leaving AppFriendScoreList in this week's order; it includes the player
		// only after SortFriendScoreList has run.
		List<FriendData> lastScoreList = AppFriendScoreList.OrderByDescending(f => f.LastScore).ToList();
		for (int i = 0; i < lastScoreList.Count; i++)
			lastScoreList[i].LastScoreRank = i + 1;
		return lastScoreList;
	}

	// 앱 친구를 하트 점수 순으로 정렬한다.
	public void SortFriendHeartList()
	{
		// Unlike the score list, the heart list leaves out the player.
		List<FriendData> heartList = GetAppFriends();

		AppFriendHeartList.Clear();
		AppFriendHeartList.AddRange(heartList.OrderByDescending(f => f.HeartScore));

		for (int i = 0; i < AppFriendHeartList.Count; i++)
			AppFriendHeartList[i].HeartRank = i + 1;
	}

	private List<FriendData> GetAppFriends()
	{
		List<FriendData> friends = new List<FriendData>();
		foreach (FriendData friend in AppFriendDict.Values)
		{
			// Unregistered friends take part in no ranking.
			if (friend.Unregisterd == false)
				friends.Add(friend);
		}
		return friends;
	}

	public void DestroyFriendImages()
	{
		DestroyImages(FriendDict);
		DestroyImages(AppFriendDict);
	}

	private void DestroyImages(Dictionary<long, FriendData> friends)
	{
		foreach (FriendData friend in friends.Values)
		{
			// A picture shared with the player's own Picture is kept, but every friend's reference
			// is cleared.
			if (friend.Picture != null && friend.Picture != Picture)
				UnityEngine.Object.Destroy(friend.Picture);
			friend.Picture = null;
		}
	}

	public void LoadProfileImage(SimpleSprite imageSprite, WWW www, bool resize)
	{
		// A cached Picture is reused and www is not read.
		if (Picture != null)
		{
			imageSprite.renderer.material.mainTexture = Picture;
			return;
		}

		if (resize)
		{
			int width = (int) (imageSprite.width * GL.Inst.UISizeToPixelRatio);
			int height = (int) (imageSprite.height * GL.Inst.UISizeToPixelRatio);
			Picture = new Texture2D(width, height, TextureFormat.RGB24, false);
			Picture.LoadImage(www.bytes);
		}
		else
		{
			// Without resizing, the downloaded texture is used as it stands.
			Picture = www.texture;
		}

		imageSprite.renderer.material.mainTexture = Picture;
	}
	#endregion
}

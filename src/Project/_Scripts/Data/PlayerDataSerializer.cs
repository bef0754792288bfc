/*
 * Converts a PlayerData to a JSON byte array and back. DoJsonSerialize fills one string-keyed
 * dictionary with the scalar fields, then the collection, theme, skill and mission helpers each
 * add one list under their own key, and JsonUtil encodes the whole map. DoJsonDeserialize decodes
 * the bytes into a map, assigns the scalars and calls the matching readers in the same order. The
 * KEY_ constants are the contract between both directions and with data already saved. Skill and
 * mission lists are rebuilt to exactly their enum Max length, with absent entries filled by
 * defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDataSerializer
{
	//player
	private const string KEY_LEVEL				= "level";
	private const string KEY_EXP				= "exp";
	private const string KEY_SCORE				= "score";
	private const string KEY_LASTSCORE			= "lastscore";
	private const string KEY_TOTALSCORE			= "totalscore";
	private const string KEY_COIN				= "coin";
	/// <summary>
	/// Only the string values reach the saved JSON. A constant can be renamed freely, but changing
	/// a value such as this one makes existing saves look up a key they do not contain.
	/// </summary>
	private const string KEY_CACAO				= "cocoa";
	private const string KEY_SHAKE				= "shake";
	private const string KEY_CHOCOBOX			= "chocobox";
	private const string KEY_HEARTGAUGE			= "heartgauge";
	private const string KEY_MSGBLOCKED			= "msgblocked";
	private const string KEY_REVIEWRWDED		= "reviewrewarded";
	private const string KEY_BANNERRWDED		= "bannerrewarded";
	private const string KEY_LOGOUTTIME			= "logouttime";
	private const string KEY_OPENRWDED		    = "openrewarded";

	/// <summary>
	/// The nested keys below go into per-entry dictionaries, not the top-level map, so reusing
	/// "type", "id" or "score" across sections causes no collision.
	/// </summary>
	private const string KEY_COLLECTIONLIST		= "collectionlist";
	private const string KEY_COLLECTIONTYPE		= "type";
	private const string KEY_COLLECTIONITEM		= "item";
	private const string KEY_COLLECTIONCOUNT	= "count";

	private const string KEY_THEMELIST			= "themelist";
	private const string KEY_THEMETYPE			= "type";
	private const string KEY_THEMEITEMLIST		= "myitemlist";
	private const string KEY_THEMEUSEDITEM		= "useditem";

	private const string KEY_SKILLLIST			= "skilllist";
	private const string KEY_SKILLID			= "id"; 
	private const string KEY_SKILLGRADE			= "grade";

	private const string KEY_MISSIONLIST		= "missionlist";
	private const string KEY_MISSIONID			= "id"; 
	private const string KEY_MISSIONGRADE		= "grade";
	private const string KEY_MISSIONSCORE		= "score";

	private const string KEY_COMBO_2			= "combo_2";
	private const string KEY_COMBO_3			= "combo_3";
	private const string KEY_COMBO_4			= "combo_4";
	private const string KEY_COMBO_5			= "combo_5";
	private const string KEY_DROPCHOCOCOUNT		= "dropchococount";
	private const string KEY_BOMBTIME			= "bombtime";

	// JSON SERIALIZABLE
	public static byte[] DoJsonSerialize(PlayerData playerData)
	{
		// serialize to map
		Dictionary<string, object> dataDict = new Dictionary<string, object>();
		// Dictionary.Add throws ArgumentException on a repeated key, so every top-level key added
		// here and by the helpers must be distinct.
		dataDict.Add(KEY_LEVEL,				playerData.Level);
		dataDict.Add(KEY_EXP,				playerData.Exp);
		dataDict.Add(KEY_SCORE,				playerData.Score);
		dataDict.Add (KEY_LASTSCORE,		playerData.LastScore);

		dataDict.Add(KEY_TOTALSCORE,		playerData.TotalScore);
		dataDict.Add(KEY_COIN,				playerData.Coin);
		dataDict.Add(KEY_CACAO,				playerData.Cacao);
		dataDict.Add(KEY_SHAKE,				playerData.Shake);
		dataDict.Add(KEY_CHOCOBOX,			playerData.ChocoBox);
		dataDict.Add(KEY_HEARTGAUGE,		playerData.HeartGauge);
		dataDict.Add(KEY_MSGBLOCKED,		playerData.MsgBlocked);
		dataDict.Add(KEY_REVIEWRWDED,		playerData.ReviewRewarded);
		dataDict.Add(KEY_BANNERRWDED,		playerData.BannerRewarded);
		dataDict.Add(KEY_LOGOUTTIME,		playerData.LastLogoutTime);
		dataDict.Add(KEY_OPENRWDED,			playerData.OpenRewarded);
		dataDict.Add(KEY_COMBO_2,			playerData.ComboRatio_Double);
		dataDict.Add(KEY_COMBO_3,			playerData.ComboRatio_Triple);
		dataDict.Add(KEY_COMBO_4,			playerData.ComboRatio_Quadruple);
		dataDict.Add(KEY_COMBO_5,			playerData.ComboRatio_Excellent);
		dataDict.Add(KEY_DROPCHOCOCOUNT,	playerData.dropChocoBoxCount);
		dataDict.Add(KEY_BOMBTIME,			playerData.BombDeltaTime);

		// Each helper appends one list-valued entry to the same map, so the encoded result is a
		// single object holding the scalars plus four lists.
		JsonSerializeCollection(playerData, dataDict);
		JsonSerializeTheme(playerData, dataDict);
		JsonSerializeSkill(playerData, dataDict);
		JsonSerializeMission(playerData, dataDict);

		return JsonUtil.JsonObjectToByteArray(dataDict);
	}

	/// <summary>
	/// Overwrites the fields of the PlayerData passed in rather than creating a new one.
	/// </summary>
	public static void DoJsonDeserialize(PlayerData playerData, byte[] data)
	{
		// deserialize from map
		Dictionary<string, object> dataDict = JsonUtil.ByteArrayToJsonObject(data);

		// Each field is read with the typed getter that matches its written type (int, float, bool
		// or long); LastLogoutTime goes through GetLongValue so it is not narrowed to int.
		playerData.Level			= JsonUtil.GetIntValue(dataDict, KEY_LEVEL);
		playerData.Exp				= JsonUtil.GetIntValue(dataDict, KEY_EXP);
		playerData.Score			= JsonUtil.GetIntValue(dataDict, KEY_SCORE);
		playerData.LastScore		= JsonUtil.GetIntValue(dataDict, KEY_LASTSCORE);

		playerData.TotalScore		= JsonUtil.GetIntValue(dataDict, KEY_TOTALSCORE);
		playerData.Coin				= JsonUtil.GetIntValue(dataDict, KEY_COIN);
		playerData.Cacao			= JsonUtil.GetIntValue(dataDict, KEY_CACAO);
		playerData.Shake			= JsonUtil.GetIntValue(dataDict, KEY_SHAKE);
		playerData.ChocoBox			= JsonUtil.GetIntValue(dataDict, KEY_CHOCOBOX);
		playerData.HeartGauge		= JsonUtil.GetFloatValue(dataDict, KEY_HEARTGAUGE);
		playerData.MsgBlocked		= JsonUtil.GetBoolValue(dataDict, KEY_MSGBLOCKED);
		playerData.ReviewRewarded	= JsonUtil.GetBoolValue(dataDict, KEY_REVIEWRWDED);
		playerData.BannerRewarded	= JsonUtil.GetBoolValue(dataDict, KEY_BANNERRWDED);
		playerData.LastLogoutTime	= JsonUtil.GetLongValue(dataDict, KEY_LOGOUTTIME);
		playerData.OpenRewarded     = JsonUtil.GetBoolValue(dataDict, KEY_OPENRWDED);
		playerData.ComboRatio_Double		 = JsonUtil.GetIntValue(dataDict, KEY_COMBO_2);
		playerData.ComboRatio_Triple	 = JsonUtil.GetIntValue(dataDict, KEY_COMBO_3);
		playerData.ComboRatio_Quadruple  = JsonUtil.GetIntValue(dataDict, KEY_COMBO_4);
		playerData.ComboRatio_Excellent  = JsonUtil.GetIntValue(dataDict, KEY_COMBO_5);
		playerData.dropChocoBoxCount	 = JsonUtil.GetIntValue(dataDict, KEY_DROPCHOCOCOUNT);
		
		// DoJsonSerialize never writes these heart values, so every load starts them at zero.
		playerData.HeartScore = 0;
		playerData.HeartDeltaTime = 0.0f;
		playerData.HeartPlayTime = 0.0f;

		playerData.dropChocoBoxCount	 = 0;

		// The collection reader clears all collections before applying entries, while the theme
		// reader clears only the themes that appear in the data.
		JsonDeserializeCollection(playerData, dataDict);
		JsonDeserializeTheme(playerData, dataDict);
		JsonDeSerializeSkill(playerData, dataDict);
		JsonDeSerializeMission(playerData, dataDict);
	}

	/// <summary>
	/// Writes one entry for every (CollectionType, CollectionItemType) pair below their Max values,
	/// including zero counts. With Max values of 3 and 4, the list holds 12 entries in type-major
	/// order: (0,0), (0,1), … (2,3).
	/// </summary>
	private static void JsonSerializeCollection(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		int maxCollectionCount = (int) CollectionType.Max;
		int maxCollectionItemCount = (int) CollectionItemType.Max;
		int eachCollectionItemCount = 0;

		List<object> collectionList = new List<object>();
		Dictionary<string, object> eachCollectionItem = null;
		for (int i=0; i<maxCollectionCount; i++)
		{
			for (int j=0; j<maxCollectionItemCount; j++)
			{
				eachCollectionItemCount = playerData.GetCollectionItemCount((CollectionType) i, (CollectionItemType) j);
				eachCollectionItem = new Dictionary<string, object>();
				eachCollectionItem.Add(KEY_COLLECTIONTYPE, i);
				eachCollectionItem.Add(KEY_COLLECTIONITEM, j);
				eachCollectionItem.Add(KEY_COLLECTIONCOUNT, eachCollectionItemCount);

				collectionList.Add(eachCollectionItem);
			}
		}

		dataDict.Add(KEY_COLLECTIONLIST, collectionList);
	}

	/// <summary>
	/// Writes one entry per ThemeType below Max, holding the owned item ids from GetThemeList and
	/// the used-item value. An empty owned array produces an empty list, not a missing key.
	/// </summary>
	private static void JsonSerializeTheme(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		int maxThemeCount = (int) ThemeType.Max;
		int eachUsedThemeItemCount = 0;

		List<object> myItemList = new List<object>();
		Dictionary<string, object> eachThemeItem = null;

		List<object> eachHaveList;
		int[] eachHaveItems;

		for (int i=0; i<maxThemeCount; i++)
		{
			eachUsedThemeItemCount = playerData.GetUsedThemeItem((ThemeType) i);
			eachHaveItems = playerData.GetThemeList((ThemeType)i);

			eachHaveList = new List<object>();

			// The int[] is copied element by element into a List<object>, so the encoder receives
			// boxed numbers in the same List<object> shape that JsonDeserializeTheme reads back.
			for (int j = 0; j < eachHaveItems.Length; j++)
				eachHaveList.Add(eachHaveItems[j]);

			eachThemeItem = new Dictionary<string, object>();
			eachThemeItem.Add(KEY_THEMETYPE, i);
			eachThemeItem.Add(KEY_THEMEITEMLIST, eachHaveList);
			eachThemeItem.Add(KEY_THEMEUSEDITEM, eachUsedThemeItemCount);

			myItemList.Add(eachThemeItem);
		}

		dataDict.Add(KEY_THEMELIST, myItemList);
	}

	/// <summary>
	/// Clears every collection first, then applies each stored (type, item, count) triple through
	/// SetCollection. Pairs missing from the data stay as ClearCollection left them.
	/// </summary>
	private static void JsonDeserializeCollection(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		playerData.ClearCollection();

		List<object> collectionList = JsonUtil.GetListValue(dataDict, KEY_COLLECTIONLIST);

		int maxCollectionDataCount = collectionList.Count;

		Dictionary<string, object> eachCollectionItem = null;
		CollectionType eachCollectionType = CollectionType.None;
		CollectionItemType eachCollectionItemType = CollectionItemType.None;
		int eachCount = 0;

		for (int i=0; i<maxCollectionDataCount; i++)
		{
			eachCollectionItem = (Dictionary<string, object>) collectionList[i];

			// Type and item are read with GetLongValue and then narrowed, because decoded JSON
			// integers arrive as long (see the unboxing in the theme reader).
			eachCollectionType = (CollectionType) (int) JsonUtil.GetLongValue(eachCollectionItem, KEY_COLLECTIONTYPE);
			eachCollectionItemType = (CollectionItemType) (int) JsonUtil.GetLongValue(eachCollectionItem, KEY_COLLECTIONITEM);
			eachCount = JsonUtil.GetIntValue(eachCollectionItem, KEY_COLLECTIONCOUNT);

			playerData.SetCollection(eachCollectionType, eachCollectionItemType, eachCount);
		}
	}

	/// <summary>
	/// Only themes listed in the data are touched. Each listed theme has its owned items cleared
	/// and refilled, then its used item set; themes absent from the list keep their current state.
	/// </summary>
	private static void JsonDeserializeTheme(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		List<object> myItemList = JsonUtil.GetListValue(dataDict, KEY_THEMELIST);

		int maxMyItemDataCount = myItemList.Count;

		Dictionary<string, object> eachThemeItem = null;
		ThemeType eachThemeItemType = ThemeType.None;
		List<object> eachThemeHaveItems;
		int eachThemeUsedItem = -1;

		for (int i=0; i < maxMyItemDataCount; i++)
		{
			eachThemeItem = (Dictionary<string, object>) myItemList[i];

			eachThemeItemType = (ThemeType) (int) JsonUtil.GetLongValue(eachThemeItem, KEY_THEMETYPE);
			eachThemeHaveItems = JsonUtil.GetListValue(eachThemeItem, KEY_THEMEITEMLIST);

			playerData.ClearThemeList(eachThemeItemType);

			for (int j=0; j < eachThemeHaveItems.Count; j++)
				playerData.AddThemeItem(eachThemeItemType, (int) (long) eachThemeHaveItems[j]);


			eachThemeUsedItem = JsonUtil.GetIntValue(eachThemeItem, KEY_THEMEUSEDITEM);
			playerData.SetUsedThemeItem(eachThemeItemType, eachThemeUsedItem);
		}
	}

	/// <summary>
	/// Writes one entry per CollectionType below Max. The id is the loop index and the grade comes
	/// from GetCollectionGrade with a second argument of 0.
	/// </summary>
	private static void JsonSerializeSkill(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		Dictionary<string, object> skillData = new Dictionary<string, object>();
		List<object> skillList = new List<object>();
		
		Dictionary<string, object> eachGradeInfo = null;
		int grade = 1;
		for(int i = 0; i < (int)CollectionType.Max; ++i)
		{
			grade = playerData.GetCollectionGrade((CollectionType)i, 0);

			eachGradeInfo = new Dictionary<string, object>();
			eachGradeInfo.Add(KEY_SKILLID, i);
			eachGradeInfo.Add(KEY_SKILLGRADE, grade);

            skillList.Add(eachGradeInfo);
			
		}
        dataDict.Add(KEY_SKILLLIST, skillList);
	}

	/// <summary>
	/// Rebuilds playerData.skills to exactly CollectionType.Max entries, taken by position from the
	/// stored list. With 3 stored entries and a Max of 5, entries 0–2 come from the data, and
	/// entries 3 and 4 get ids 3 and 4 with grade 1. Stored entries beyond Max are ignored.
	/// </summary>
	private static void JsonDeSerializeSkill(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		List<object> skillList = JsonUtil.GetListValue(dataDict, KEY_SKILLLIST);
		Dictionary<string, object> eachGradeInfo = null;
		int count = skillList.Count;

		playerData.skills.Clear();

		for(int i = 0; i < (int)CollectionType.Max; ++i)
		{
			if(i < count)
			{
				eachGradeInfo = (Dictionary<string, object>) skillList[i];

				SkillData addskill = new SkillData();

				// The id is taken from the stored entry, not from the slot index i.
				addskill.m_ID = JsonUtil.GetIntValue(eachGradeInfo, KEY_SKILLID);
				addskill.m_Grade = JsonUtil.GetIntValue(eachGradeInfo, KEY_SKILLGRADE);
				playerData.skills.Add(addskill);
			}
			else
			{
				SkillData addskill = new SkillData();
				addskill.m_ID = i;
				addskill.m_Grade = 1;
				playerData.skills.Add(addskill);
			}
		}
	}

	/// <summary>
	/// Writes one entry per MissionType below Max from Missions[i]. Missions must therefore hold at
	/// least MissionType.Max items or the indexing fails; JsonDeSerializeMission always leaves
	/// exactly that many.
	/// </summary>
	private static void JsonSerializeMission(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		Dictionary<string, object> missionData = new Dictionary<string, object>();
		List<object> missionList = new List<object>();
		
		Dictionary<string, object> eachGradeInfo = null;
		int grade = 1;
		for(int i = 0; i < (int)MissionType.Max; ++i)
		{
			eachGradeInfo = new Dictionary<string, object>();
			eachGradeInfo.Add(KEY_MISSIONID, i);
			eachGradeInfo.Add(KEY_MISSIONGRADE, playerData.Missions[i].m_Grade);
			eachGradeInfo.Add(KEY_MISSIONSCORE, playerData.Missions[i].m_Score);

			missionList.Add(eachGradeInfo);
			
		}
		dataDict.Add(KEY_MISSIONLIST, missionList);
	}
	
	/// <summary>
	/// Rebuilds Missions to exactly MissionType.Max entries by position. If a save holds fewer
	/// entries, the remaining slots get id i, grade 0 and score 0; if it holds more, the extra
	/// entries are dropped.
	/// </summary>
	private static void JsonDeSerializeMission(PlayerData playerData, Dictionary<string, object> dataDict)
	{
		List<object> missionList = JsonUtil.GetListValue(dataDict, KEY_MISSIONLIST);
		Dictionary<string, object> eachGradeInfo = null;
		int count = missionList.Count;
		
		playerData.Missions.Clear();
		for(int i = 0; i < (int)MissionType.Max; ++i)
		{	
			// A fresh MissionData is created for each slot, so list entries never share an
			// instance.
			MissionData addMission = new MissionData();
			if(i < count)
			{
				eachGradeInfo = (Dictionary<string, object>) missionList[i];
				
				addMission.m_ID = JsonUtil.GetIntValue(eachGradeInfo, KEY_MISSIONID);
				addMission.m_Grade = JsonUtil.GetIntValue(eachGradeInfo, KEY_MISSIONGRADE);
				addMission.m_Score = JsonUtil.GetIntValue(eachGradeInfo, KEY_MISSIONSCORE);
			}
			else
			{
				addMission.m_ID = i;
				addMission.m_Grade = 0;
				addMission.m_Score = 0;
			}
			playerData.Missions.Add(addMission);
		}
	}
}

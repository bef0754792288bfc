/*
 * Stores the game's settings and one-time flags in Unity's PlayerPrefs, and holds a few values
 * that live only in memory. Each bool property reads an integer key, where 1 means true, and
 * writes back 1 or 0. Most keys are device-wide, but the help and local-save keys are built from a
 * template using the current DM.Inst.PlayerData.ID. Those keys are rebuilt on every access, so
 * they follow whichever player ID is current at that moment. Unregister deletes a set of these
 * keys, so later reads fall back to their defaults.
 */
using UnityEngine;
using System;
using Util;

public class ConfigData {
    /// <summary>
    /// Fixed key names with no placeholder, so all players on the device share these flags.
    /// </summary>
    private const string SHOW_INITHELP_KEY1 = "FisrtHelpGame1";
    private const string SHOW_INITHELP_KEY2 = "FisrtHelpGame2";
    private const string SHOW_INITHELP_KEY3 = "FisrtHelpGame3";
    private const string SHOW_INITHELP_KEY4 = "FisrtHelpGame4";
    private const string SHOW_INITHELP_KEY5 = "FisrtHelpGame5";
    private const string SHOW_INITHELP_KEY6 = "FisrtHelpGame6";
    private const string SHOW_INITHELP_KEY7 = "FisrtHelpGame7";
    private const string SHOW_INITHELP_KEY8 = "FisrtHelpGame8";
    private const string SHOW_INITINAPP_KEY = "INAPPSET";
    private const string SHOW_INITINADS_KEY = "ADSSET";
    
    private const string SHOW_INITBOMB_KEY = "FirstBomb";    
    private const string SHOW_INITNOTICE_KEY = "FirstNotice";    
    private const string SHOW_INITVungle_KEY = "VungleSet";
	private const string SHOW_VIEWPOPUP = "POPUPVIEW";
    private const string SHOW_PROVISION_KEY = "ShowProvision";
    /// <summary>
    /// Templates for per-player keys: {0} becomes DM.Inst.PlayerData.ID, so ID 12345 gives
    /// "ShowHelpIngameRule_12345".
    /// </summary>
    private const string SHOW_HELP_INGAMERULE_KEY = "ShowHelpIngameRule_{0}";
    private const string SHOW_HELP_COINHOWTO_KEY = "ShowHelpCoinHowto_{0}";
    private const string SHOW_HELP_COLLECTION_KEY = "ShowHelpCollection_{0}";
    private const string SHOW_HELP_HEARTTIME_KEY = "ShowHelpHeartTime_{0}";
    private const string SHOW_HELP_HEARTRANK_KEY = "ShowHelpHeartRank_{0}";
    private const string BGMON_PREF_KEY = "BGMOn";
    private const string EFMON_PREF_KEY = "EFMOn";
    private const string VIBON_PREF_KEY = "VIBOn";
    /// <summary>
    /// Per-player too, but their getters default to 0, so a player with no stored key reads as
    /// false.
    /// </summary>
    private const string LOCAL_SAVED_MYINFO_KEY = "LocalSavedMyInfo_{0}";
    private const string LOCAL_SAVED_GAMEDATA_KEY = "LocalSavedGameData_{0}";
	private const string GAME_HELP_TEXT = "support@gamestudio.example";
    private const string CSCENTER_TEXT = "";
    private const string INAPP_FIRST_KEY = "InAppFirst";

    /// <summary>
    /// These fields are never written to PlayerPrefs, so they are lost when the object is
    /// discarded.
    /// </summary>
    private string m_CurrVersion;
    private string m_GameHelp;
    private string m_CSCenter;
    private String m_GAMEID;
    private Int64 m_GMKakaoID;
    private Int64 m_RankRewardKakaoID;
    private int m_ViewPopupCount;

    private string m_UniIdString;

    /// <summary>
    /// Reads the version and the GAMEID value from GL.Inst once, at construction; later changes
    /// there are not seen unless the setters are used.
    /// </summary>
    public ConfigData()
    {
        m_CurrVersion = GL.Inst.GetClientVersion();
        m_GameHelp = GAME_HELP_TEXT;
        m_CSCenter = String.Empty;
        m_GMKakaoID = 9998;
        m_RankRewardKakaoID = 999;
        m_GAMEID =  GL.Inst.GetUniqueID();

    }
	/// <summary>
	/// Stays null until a caller sets it.
	/// </summary>
	public string UniIDnum{
		get { return m_UniIdString;}
		set {m_UniIdString = value;}
	}
    public int ViewPopupCount {
        get { return m_ViewPopupCount; }
        set { m_ViewPopupCount = value; }
    }
    /// <summary>
    /// Missing key reads as default 1, so the flag starts true; any stored value other than 1 reads
    /// false.
    /// </summary>
    public bool FirstNotice
    {
        get { return PlayerPrefs.GetInt(SHOW_INITNOTICE_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITNOTICE_KEY, value ? 1 : 0); }  
    }
    public bool FirstBomb
    {
        get { return PlayerPrefs.GetInt(SHOW_INITBOMB_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITBOMB_KEY, value ? 1 : 0); }  
    }

    /// <summary>
    /// Eight separate device-wide flags, all starting true until set to false.
    /// </summary>
    public bool FirstHelpPop1
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY1, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY1, value ? 1 : 0); }  
    }
    public bool FirstHelpPop2
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY2, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY2, value ? 1 : 0); }  
    }
    public bool FirstHelpPop3
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY3, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY3, value ? 1 : 0); }  
    }
    public bool FirstHelpPop4
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY4, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY4, value ? 1 : 0); }  
    }
    public bool FirstHelpPop5
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY5, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY5, value ? 1 : 0); }  
    }
    public bool FirstHelpPop6
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY6, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY6, value ? 1 : 0); }  
    }
    public bool FirstHelpPop7
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY7, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY7, value ? 1 : 0); }  
    }
    public bool FirstHelpPop8
    {
        get { return PlayerPrefs.GetInt(SHOW_INITHELP_KEY8, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITHELP_KEY8, value ? 1 : 0); }  
    }

    public bool VungleSet
    {
        get { return PlayerPrefs.GetInt(SHOW_INITVungle_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITVungle_KEY, value ? 1 : 0); }  
    }
    public bool InappSet
    {
        get { return PlayerPrefs.GetInt(SHOW_INITINAPP_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITINAPP_KEY, value ? 1 : 0); }  
    }
    public bool AdsSet
    {
        get { return PlayerPrefs.GetInt(SHOW_INITINADS_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_INITINADS_KEY, value ? 1 : 0); }  
    }

    public bool ShowProvision
    {
        get { return PlayerPrefs.GetInt(SHOW_PROVISION_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(SHOW_PROVISION_KEY, value ? 1 : 0); }    
    }

    /// <summary>
    /// The key is formatted from the player ID on every get and set, so calls made before the ID is
    /// assigned, or after it changes, touch a different key (for example "ShowHelpIngameRule_0"
    /// while the ID is 0).
    /// </summary>
    public bool ShowHelpIngameRule
    {
        get 
        {
            string key = string.Format(SHOW_HELP_INGAMERULE_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 1) == 1;
        }
        set 
        {
            string key = string.Format(SHOW_HELP_INGAMERULE_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    public bool ShowHelpCoinHowto
    {
        get
        {
            string key = string.Format(SHOW_HELP_COINHOWTO_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 1) == 1;
        }
        set
        {
            string key = string.Format(SHOW_HELP_COINHOWTO_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    public bool ShowHelpCollection
    {
        get
        {
            string key = string.Format(SHOW_HELP_COLLECTION_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 1) == 1;
        }
        set
        {
            string key = string.Format(SHOW_HELP_COLLECTION_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    public bool ShowHelpHeartTime
    {
        get
        {
            string key = string.Format(SHOW_HELP_HEARTTIME_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 1) == 1;
        }
        set
        {
            string key = string.Format(SHOW_HELP_HEARTTIME_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    public bool ShowHelpHeartRank
    {
        get
        {
            string key = string.Format(SHOW_HELP_HEARTRANK_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 1) == 1;
        }
        set
        {
            string key = string.Format(SHOW_HELP_HEARTRANK_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    /// <summary>
    /// The sound, effect and vibration toggles are device-wide and default to on.
    /// </summary>
    public bool BGMOn
    {
        get { return PlayerPrefs.GetInt(BGMON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(BGMON_PREF_KEY, value ? 1 : 0); }
    }

    public bool EFMOn
    {
        get { return PlayerPrefs.GetInt(EFMON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(EFMON_PREF_KEY, value ? 1 : 0); }
    }

    public bool VIBOn
    {
        get { return PlayerPrefs.GetInt(VIBON_PREF_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(VIBON_PREF_KEY, value ? 1 : 0); }
    }

    /// <summary>
    /// Default is 0 here, so this reads false until a local save for this player ID has set it.
    /// </summary>
    public bool LocalSavedMyInfo
    {
        get
        {
            string key = string.Format(LOCAL_SAVED_MYINFO_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 0) == 1;
        }
        set
        {
            string key = string.Format(LOCAL_SAVED_MYINFO_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    public bool LocalSavedGameData
    {
        get
        {
            string key = string.Format(LOCAL_SAVED_GAMEDATA_KEY, DM.Inst.PlayerData.ID);
            return PlayerPrefs.GetInt(key, 0) == 1;
        }
        set
        {
            string key = string.Format(LOCAL_SAVED_GAMEDATA_KEY, DM.Inst.PlayerData.ID);
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }

    /// <summary>
    /// Plain in-memory values; the constructor seeds CurrVersion, GameHelp, CSCenter, GAMEID and
    /// the two ID fields.
    /// </summary>
    public string CurrVersion
    {
        get { return m_CurrVersion; }
        set { m_CurrVersion = value; }
    }

    public string GameHelp
    {
        get { return m_GameHelp; }
        set { m_GameHelp = value; }
    }

    public string CSCenter
    {
        get { return m_CSCenter; }
        set { m_CSCenter = value; }
    }

    public string GAMEID
    {
        get { return m_GAMEID; }
        set { m_GAMEID = value; }
    }

    public Int64 GMKakaoID
    {
        get { return m_GMKakaoID; }
        set { m_GMKakaoID = value; }
    }

    public Int64 RankRewardKakaoID
    {
        get { return m_RankRewardKakaoID; }
        set { m_RankRewardKakaoID = value; }
    }

    /// <summary>
    /// Device-wide, defaulting to true, and removed by Unregister.
    /// </summary>
    public bool InAppFirst
    {
        get { return PlayerPrefs.GetInt(INAPP_FIRST_KEY, 1) == 1; }
        set { PlayerPrefs.SetInt(INAPP_FIRST_KEY, value ? 1 : 0); }
    }

    /// <summary>
    /// Deletes keys so that their next reads return the getters' defaults, true for most flags and
    /// false for the local-save ones.
    /// </summary>
    public void Unregister()
    {
        PlayerPrefs.DeleteKey(BGMON_PREF_KEY);
        PlayerPrefs.DeleteKey(EFMON_PREF_KEY);
        PlayerPrefs.DeleteKey(VIBON_PREF_KEY);
        PlayerPrefs.DeleteKey(INAPP_FIRST_KEY);

        // Per-player keys are deleted for the ID that is current now, so this must run before
        // DM.Inst.PlayerData.ID changes, or the other player's keys are removed instead.
        string key = string.Format(SHOW_HELP_INGAMERULE_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(SHOW_HELP_COINHOWTO_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(SHOW_HELP_COLLECTION_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(SHOW_HELP_HEARTTIME_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(SHOW_HELP_HEARTRANK_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(LOCAL_SAVED_MYINFO_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);

        key = string.Format(LOCAL_SAVED_GAMEDATA_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        // These constants have no {0}, so string.Format returns them unchanged and ignores the ID;
        // the shared device-wide keys are deleted.
        key = string.Format(SHOW_INITHELP_KEY1, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY2, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY3, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY4, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY5, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY6, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY7, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);
        
        key = string.Format(SHOW_INITHELP_KEY8, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);   
        
        // After this, InappSet, AdsSet and FirstBomb read true again; the FirstNotice, VungleSet
        // and ShowProvision keys are left in place.
        key = string.Format(SHOW_INITINAPP_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);   
        
        key = string.Format(SHOW_INITINADS_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);   
        
        key = string.Format(SHOW_INITBOMB_KEY, DM.Inst.PlayerData.ID);
        PlayerPrefs.DeleteKey(key);    
    }
}

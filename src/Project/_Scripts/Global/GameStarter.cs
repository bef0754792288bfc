using UnityEngine;

[AddComponentMenu("Project/Global/GameStarter")]
public class GameStarter : MonoBehaviour 
{
	private const string QUITGAME_MESSAGE_WITH_COINGEN = "Exit Game?\n\n(게임 종료 시 초코 항아리가 부족 하면\n{0:0}분에 1개씩 초코가 생성됩니다.)";
	private const string QUITGAME_MESSAGE = "Exit Game?";
	private float SetDeltaTimes;
	private bool m_IsAdSceneLoaded;
	// Use this for initialization
	void Start () 
	{
		GL.Inst.Start();
		SetDeltaTimes = 5.0f;
		m_IsAdSceneLoaded = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		GL.Inst.Update();

		CheckEscapeKey();

		if(GL.Inst.LoadingUI.LoadingState == true)
		{
			GL.Inst.LoadingUI.LoadingTime += Time.deltaTime;
			if(GL.Inst.LoadingUI.LoadingTime > 30.0f)
			{
				var alert = GL.Inst.PopupMgr.ShowPopup(PopupType.Alert) as AlertPopup;
				alert.SetMessageText("Can not connect to the server.");
				GL.Inst.LoadingUI.Show(false);
			}
		}
	}

	void OnGUI()
	{
	}

	private void CheckEscapeKey()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(GL.Inst.PopupMgr != null)
			{
				if(GL.Inst.PopupMgr.HasPopup() == true)
				{
					GL.Inst.PopupMgr.DestroyAllPopup();
					GL.Inst.LoadingUI.Show(false);
				}
				else
				{
					if(GL.Inst.SceneMgr.CurrSceneType == SceneType.StartScene)
					{
						var confirm = GL.Inst.PopupMgr.ShowPopup(PopupType.Confirm) as ConfirmPopup;
						confirm.SetMessageText(QUITGAME_MESSAGE);
						confirm.SetDelegate(JustQuitGame);
					}
					else if(GL.Inst.SceneMgr != null && GL.Inst.SceneMgr.CurrSceneType != SceneType.ResultScene)
					{
						var exit = GL.Inst.PopupMgr.ShowPopup(PopupType.Exit) as ExitPopup;
						exit.SetExitDelegate(ExitPopupCallBack);
					}
				}
			}
		}
	}

	void ExitPopupCallBack(ExitPopup.ChoiceType choiceType)
	{
		switch(choiceType)
		{
		case ExitPopup.ChoiceType.Save:
			DM.Inst.UserDataState = 1;
			DM.Inst.GetUserLevel();
			break;
		case ExitPopup.ChoiceType.Exit:
			
			GL.Inst.LoadingUI.Show(true);
			GameScene gameScene = GL.Inst.SceneMgr.CurrScene as GameScene;
			
			if(gameScene != null)
			{
				gameScene.GameMgr.SaveRuntimeData();
				gameScene.CheckLevelUpData();
			}
			DM.Inst.SavePlayerInGameData(SaveInGameDataCallBack);
			break;
		case ExitPopup.ChoiceType.Later:
			break;
		}
	}

	void QuitExchanger(bool quit)
	{
		if(quit == true)
		{
			
			GL.Inst.LoadingUI.Show(true);
			GameScene gamescene = GL.Inst.SceneMgr.CurrScene as GameScene;
			gamescene.GameMgr.SaveRuntimeData();
			gamescene.CheckLevelUpData();
			DM.Inst.SavePlayerData(SaveMyInfoCallBack);
			DM.Inst.SavePlayerInGameData(SaveInGameDataCallBack);

			ExchangerSet();

		}
	}

	void JustQuitGame(bool quit)
	{
		if(quit == true)
		{
			Application.Quit();
		}
	}

	void QuitGame(bool quit)
	{
		if(quit == true)
		{
			GL.Inst.LoadingUI.Show(true);
			GameScene gamescene = GL.Inst.SceneMgr.CurrScene as GameScene;
			gamescene.GameMgr.SaveRuntimeData();
			gamescene.CheckLevelUpData();
			DM.Inst.SavePlayerData(SaveMyInfoCallBack);
			DM.Inst.SavePlayerInGameData(SaveInGameDataCallBack);
			Application.Quit();
		}
	}

	void SaveInGameDataCallBack(SaveInGameDataCBData cbData)
	{
		DM.Inst.SavePlayerData(SaveMyInfoCallBack);
	}
		
	void SaveMyInfoCallBack(SaveMyInfoCBData cbData)
	{
		GL.Inst.LoadingUI.Show(false);
		Application.Quit();
	}



	void ExchangerSet()
	{
		#if UNITY_ANDROID
		if(m_IsAdSceneLoaded == false)
		{
			m_IsAdSceneLoaded = true;
			Application.LoadLevel("AdScene");
		}
		#endif
	}
	
}

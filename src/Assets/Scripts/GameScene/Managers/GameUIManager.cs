/// <summary>
/// 게임씬 UI 매니저 <br/>
/// Task : 게임씬 UI 정보 갱신 <br/>
/// </summary>
using System;
using UnityEngine;

/// <summary>
/// Finds the scene's UI children and attaches their controller components at runtime in Start.
/// m_GameScene must be set in the inspector, because it is handed to every child controller.
/// </summary>
[AddComponentMenu("Project/Scenes/GameScene/Managers/GameUIManager")]
public class GameUIManager : MonoBehaviour
{		
	#region 외부(인스펙터) 변수
	public GameScene	m_GameScene;
	#endregion
	#region 내부(일반) 변수
	GameObject	m_MenuBtnUIObj = null;		//메뉴 버튼 UI
	GameObject	m_CoinUIObj = null;			//초코볼 UI
	GameObject	m_CacaoUIObj = null;		//초코코 UI
	GameObject	m_ShakeUIObj = null;		//피버모드 UI
	GameObject	m_ChocoBoxUIObj = null;		//체스트 UI
	GameObject	m_GoodsEventUIObj = null;	//이벤트 UI
	GameObject	m_ScoreUIObj = null;		//점수 UI
	GameObject	m_LevelUIObj = null;		//레벨 UI
	GameObject	m_RankUIObj = null;			//랭킹 UI
	GameObject	m_RankCompUIObj = null;		//랭킹, 남은 턴 UI
	GameObject	m_HeartUIObj = null;		//하트게이지 UI
	GameObject	m_HelpUIObj = null;			//도움말 UI
	GameObject	m_HeartTimeUIObj = null;	//하트타임 UI
	GameObject	m_BombTimeUIObj = null;		//폭발블록 UI
	GameObject	m_LevelRankUIObj = null;	//초콜릿 등급
	MenuButtons	m_MenuBtnUI = null;			//메뉴 버튼 UI
	CoinUI		m_CoinUI = null;			//초코볼 UI
	CacaoUI		m_CacaoUI = null;			//초코코 UI
	ShakeUI		m_ShakeUI = null;			//피버모드 UI
	ChocoBoxUI	m_ChocoBoxUI = null;		//체스트 UI
	GoodsEventUI m_GoodsEventUI = null;		//이벤트 UI
	ScoreUI		m_ScoreUI = null;			//점수 UI
	LevelUI		m_LevelUI = null;			//레벨 UI
	RankUI		m_RankUI = null;			//랭킹 UI
	RankCompUI	m_RankCompUI = null;		//랭킹, 남은 턴 UI
	HeartUI		m_HeartUI = null;			//하트게이지 UI
	HelpUI		m_HelpUI = null;			//도움말 UI
	HeartTimeUI	m_HeartTimeUI = null;		//하트타임 UI
	BombTimeUI	m_BombTimeUI = null;		//폭발블록 UI
	LevelRankUI m_LevelRankUI = null;		//초콜릿 등급
	#endregion
	
	#region 유니티 시작 함수
	//-------------------------------------------------
	//	게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start()
	{
		FindGameObjects();
	}
	//-------------------------------------------------
	void Update()
	{
	}
	//-------------------------------------------------
	
	#endregion
	
	#region UI 정보 갱신
	//-------------------------------
	//	[외부, 1회] 모든컨트롤 UI 갱신
	//-------------------------------
	public void UpdateAllUIs()
	{
		UpdateLevelUI(); // 1. 레벨 텍스트, 초초볼 통 boundary
		UpdateScoreUI(); // 2. 점수 텍스트
		UpdateCoinUI();  // 3. 초코볼 텍스트, 통 채우기
		UpdateCacaoUI(); // 4-1. 카카오 텍스트
		UpdateShakeUI(); // 4-2. 피버모드 텍스트
		UpdateChocoBoxUI(); // 4-3. 초코박스 텍스트
		UpdateGoodsEventUI(); // 4-4. 이벤트 텍스트
		UpdateRankUI(); // 5. 랭킹 텍스트
		
		// Only one of the two gauges is refreshed, chosen by whether heart time is active.
		if(m_GameScene.IsHeartTime == true)
			UpdateHeartTimeUI(); // 6. 하트타임 게이지
		else
			UpdateHeartUI(); // 6. 하트 게이지
	}
	
	public void UpdateLevelRankUI()
	{
	}
	
	//-------------------------------
	//	[외부, n회] 레벨 UI 갱신
	//-------------------------------
	public void UpdateLevelUI(){
		//1. 레벨 텍스트, 초코볼 통 boundary 갱신
		int baseLevel = DM.Inst.PlayerData.GetMaxExp(DM.Inst.PlayerData.Level - 1); // 현재 레벨 기준 level up 경험치
		m_LevelUI.Level = DM.Inst.PlayerData.Level ;
		
		m_LevelUI.ExpMax = DM.Inst.PlayerData.ExpMax - baseLevel;
		m_LevelUI.Exp = DM.Inst.PlayerData.Exp - baseLevel;
		
		m_LevelRankUI.Level = DM.Inst.PlayerData.Level;
		m_LevelRankUI.SetLevelIcons();
		
		// If any popup is already open, all popups are closed and the flag stays true, so the help
		// popup is shown on a later call instead.
		if(DM.Inst.ConfigData.FirstHelpPop4 == true 
			&& DM.Inst.PlayerData.Level >= 5){
			
			if(GL.Inst.PopupMgr.HasPopup()){
				GL.Inst.PopupMgr.DestroyAllPopup();
			}else{
				DM.Inst.ConfigData.FirstHelpPop4 = false;					//page 4 보여진후 flag 설정
				HelpPopup popItem
					= GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
				popItem.HelpType = HelpPopup.Type.Theme;
			}
		}
		
		// FirstBomb is not cleared here, so BombLevelShow runs on every call while the flag is
		// true and Level >= 50.
		if(DM.Inst.ConfigData.FirstBomb == true
			&& DM.Inst.PlayerData.Level >= 50)
		{
			m_GameScene.BombLevelShow();
		}
	}
	
	//-------------------------------
	//	[외부, 1회] 점수 텍스트 갱신
	//-------------------------------
	public void UpdateScoreUI(){
		//	2. 점수 텍스트
		m_ScoreUI.Score = DM.Inst.PlayerData.Score ;
		
	}
	
	//-------------------------------
	//	[외부, n회] 초코볼 텍스트, 통 채우기 갱신
	//-------------------------------
	public void UpdateCoinUI(){
		//	초코볼 텍스트, 통 채우기 갱신
		m_CoinUI.CoinMax = DM.Inst.PlayerData.CheckCoinMax() ;
		m_CoinUI.Coin = DM.Inst.PlayerData.Coin ;
		// The remaining-time text is visible only while Coin is below the cap.
		m_CoinUI.ShowCoinTimeUI(DM.Inst.PlayerData.Coin
					< DM.Inst.PlayerData.CheckCoinMax()) ;
		
		//도움말 호출
		if(DM.Inst.ConfigData.FirstHelpPop6 == true 
			&& DM.Inst.PlayerData.Coin == 0){
			
			if(GL.Inst.PopupMgr.HasPopup()){
				GL.Inst.PopupMgr.DestroyAllPopup();
			}else{
				DM.Inst.ConfigData.FirstHelpPop6 = false;
				HelpPopup popItem
					= GL.Inst.PopupMgr.ShowPopup(PopupType.Help, 0.2f) as HelpPopup;
				popItem.HelpType = HelpPopup.Type.ChocoZero;
			}
		}
	}
	
	//-------------------------------
	//	[외부, n회] 초코볼 시간 갱신
	//-------------------------------
	public void UpdateCoinTimeUI(float time){
		m_CoinUI.CoinTime = time ;
	}
	
	//-------------------------------
	//	[외부, n회] 초코꼬 텍스트 갱신
	//-------------------------------
	public void UpdateCacaoUI(){
		//	초코코 텍스트.
		m_CacaoUI.Cacao = DM.Inst.PlayerData.Cacao ;
	}
	
	//-------------------------------
	//	[외부, n회] 피버모드 텍스트 갱신
	//-------------------------------
	public void UpdateShakeUI(){
		//	피버모드 텍스트.
		m_ShakeUI.Shake = DM.Inst.PlayerData.Shake ;
	}
	
	//-------------------------------
	//	[외부, n회] 초코박스 텍스트 갱신
	//-------------------------------
	public void UpdateChocoBoxUI(){
		//	초코박스 텍스트.
		m_ChocoBoxUI.ChocoBox = DM.Inst.PlayerData.ChocoBox ;
	}
	
	//-------------------------------
	//	[외부, n회] 이벤트 갱신
	//-------------------------------
	public void UpdateGoodsEventUI(){
		GoodsEventData eventData = DM.Inst.GetCurrGoodsEventData();
		// With no current event, CheckGoodsEvent left m_GoodsEventUI null, so this return must
		// come before any use of it.
		if(eventData == null)
			return;
		
		m_GoodsEventUI.GoodsItem = eventData.MyItemCount ;
		m_GoodsEventUI.GoodsItemMax = eventData.ItemMaxCount ;
	}
	
	//-------------------------------
	//	[외부, n회] 랭킹, 남은 턴 텍스트 갱신
	//-------------------------------
	public void UpdateRankUI(){
		//	랭킹 텍스트.
		m_RankUI.Rank = DM.Inst.PlayerData.RankWeek ;
	}
	
	//-------------------------------
	//	[외부, n회] 하트 게이지 UI 갱신
	//-------------------------------
	public void UpdateHeartUI(){
		m_HeartUI.HeartGauge = DM.Inst.PlayerData.HeartGauge ;
	}
	
	//-------------------------------
	//	[외부, n회] 하트타임 게이지 UI 갱신
	//-------------------------------
	public void UpdateHeartTimeUI(){
		// timeProgress is the remaining fraction. For example, HeartPlayTime 10 and HeartDeltaTime
		// 2.5 give 0.75 and the text "7.5". HeartPlayTime must be nonzero.
		float timeProgress =
			1.0f - (DM.Inst.PlayerData.HeartDeltaTime 
						/ DM.Inst.PlayerData.HeartPlayTime);
		// 하트제이지타임을 텍스트시간으로 변경
		string textProgress = 
			string.Format("{0:0.0}", timeProgress * DM.Inst.PlayerData.HeartPlayTime);
		m_HeartTimeUI.TimeProgress = timeProgress ;
		m_HeartTimeUI.TimeProgressText = textProgress ;
		m_HeartTimeUI.HeartScore = DM.Inst.PlayerData.HeartScore ;
	}
	#endregion
	
	#region 컨트롤 UI 액션(눌러지는 효과연출)
	//-------------------------------
	//	코인 펀칭 액션
	//-------------------------------
	public void PunchCoinUI()
	{
		m_CoinUI.PunchCoinUI();
	}
	
	//-------------------------------
	//	초코 상자 펀칭 액션
	//-------------------------------
	public void PunchChocoBoxUI()
	{
		m_ChocoBoxUI.PunchChocoBoxUI();
	}
	
	//-------------------------------
	//	이벤트 펀칭 액션
	//-------------------------------
	public void PunchGoodsEventUI()
	{
		GoodsEventData eventData = DM.Inst.GetCurrGoodsEventData();
		if(eventData == null)
			return;
		
		m_GoodsEventUI.PunchGoodsItemUI();
	}
	
	//-------------------------------
	//	하트 게이지 펀칭 액션
	//-------------------------------
	public void PunchHeartGaugeUI()
	{
		m_HeartUI.PunchHeartGaugeUI();
	}
	#endregion
	
	#region 하트타임 측정에 따른 컨트롤 UI의 출력 여부(Show/Hide)
	//-------------------------------
	//	[외부]하트타임 컨트롤 UI 출력 여부
	//-------------------------------
	public void SetHeartTimeUI(bool isHeartTime){
		/// rankingUI의 자식 UI인 rankingText의 출력 여부는 "초코블럭 개수 텍스트"와 배타적임.
		m_RankCompUIObj.SetActiveRecursively(!isHeartTime);
		// Heart time and the rank/remaining-turn panel are shown exclusively of each other.
		m_HeartTimeUIObj.SetActiveRecursively(isHeartTime);
		if(isHeartTime){
			// The heart button is only disabled here; leaving heart time does not re-enable it in
			// this method.
			m_HeartUI.HeartBtnEnabled = false ;
		}else{
			m_RankCompUI.SetKakaoStoryBtn();
		}
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects()
	{
		// Each child name must exist under this transform, or .gameObject on the null result
		// throws.
		m_MenuBtnUIObj = transform.FindChild("MenuButtons").gameObject;
		m_CoinUIObj = transform.FindChild("CoinUI").gameObject;
		m_ScoreUIObj = transform.FindChild("ScoreUI").gameObject;
		m_CacaoUIObj = transform.FindChild("CacaoUI").gameObject;
		m_ShakeUIObj = transform.FindChild("ShakeUI").gameObject;
		m_ChocoBoxUIObj = transform.FindChild("ChocoBoxUI").gameObject;
		m_GoodsEventUIObj = transform.FindChild("GoodsEventUI").gameObject;
		m_LevelUIObj = transform.FindChild("LevelUI").gameObject;
		m_RankUIObj = transform.FindChild("RankUI").gameObject;
		m_RankCompUIObj = transform.FindChild("RankCompUI").gameObject;
		m_HeartUIObj = transform.FindChild("HeartUI").gameObject;
		m_HeartTimeUIObj = transform.FindChild("HeartTimeUI").gameObject;
		m_HelpUIObj = transform.FindChild("HelpUI").gameObject;
		m_BombTimeUIObj = transform.FindChild("BombTimeUI").gameObject;
		m_LevelRankUIObj = transform.FindChild("LevelRankUI").gameObject;
		
		//추가
		m_LevelRankUI = m_LevelRankUIObj.AddComponent<LevelRankUI>();
		m_BombTimeUI = m_BombTimeUIObj.AddComponent<BombTimeUI>();
		
		
		//컴포넌트 추가
		m_MenuBtnUI = m_MenuBtnUIObj.AddComponent<MenuButtons>();
		m_CoinUI = m_CoinUIObj.AddComponent<CoinUI>();
		m_ScoreUI = m_ScoreUIObj.AddComponent<ScoreUI>();
		m_CacaoUI = m_CacaoUIObj.AddComponent<CacaoUI>();
		m_ShakeUI = m_ShakeUIObj.AddComponent<ShakeUI>();
		m_ChocoBoxUI = m_ChocoBoxUIObj.AddComponent<ChocoBoxUI>();
		m_LevelUI = m_LevelUIObj.AddComponent<LevelUI>();
		m_RankUI = m_RankUIObj.AddComponent<RankUI>();
		m_RankCompUI = m_RankCompUIObj.AddComponent<RankCompUI>();
		m_HeartUI = m_HeartUIObj.AddComponent<HeartUI>();
		m_HeartTimeUI = m_HeartTimeUIObj.AddComponent<HeartTimeUI>();
		m_HelpUI = m_HelpUIObj.AddComponent<HelpUI>();
		
		//레퍼런스 + 초기화
		m_BombTimeUI.m_GameScene = m_GameScene ;
		m_MenuBtnUI.m_GameScene = m_GameScene ;
		m_ShakeUI.m_GameScene = m_GameScene ;
		m_ChocoBoxUI.m_GameScene = m_GameScene ;
		m_RankCompUI.m_GameScene = m_GameScene ;
		m_HeartUI.m_GameScene = m_GameScene ;
		m_HeartTimeUI.m_GameScene = m_GameScene ;
		m_HelpUI.m_GameScene = m_GameScene ;
		
		// Runs last, so that m_GoodsEventUIObj has already been found.
		CheckGoodsEvent();
	}
	#endregion
	
	void CheckGoodsEvent()
	{
		GoodsEventData eventData = DM.Inst.GetCurrGoodsEventData();
		if(eventData == null)
		{
			// The object is hidden and the field left null. Every GoodsEvent method therefore
			// checks GetCurrGoodsEventData first, assuming the event state does not change after
			// Start.
			m_GoodsEventUIObj.SetActiveRecursively(false);
			m_GoodsEventUI = null;
			return;
		}
		
		// m_GameScene and m_EventItemType must be set before GoodsEventUI.Start, which reads both.
		m_GoodsEventUI = m_GoodsEventUIObj.AddComponent<GoodsEventUI>();
		m_GoodsEventUI.m_GameScene = m_GameScene ;
		m_GoodsEventUI.m_EventItemType = eventData.DropCoinType;
	}
	
	// 레벨업 보상 초첯 아이콘 강조 표시
	public void LevelUpRewardIcon(){
		m_LevelUI.LevelUpTexture(0);
	}
}

/// <summary>
/// 게임씬 초코박스 UI
/// Task : 현재 초코박스 수량
/// </summary>
using UnityEngine;

[AddComponentMenu("Project/Scenes/GameScene/UI/ThemeUI")]
public class ChocoBoxUI : MonoBehaviour 
{
	#region 로컬 상수
	private const float RTT_CHOCOBOX_VELOCITY = 0.125f ;	// RTT 초코상자의 기본 각속도(회전회수/sec)
	private const float RTT_CHOCOBOX_VELOCITY_UP = 0.3f ;	// RTT 초코상자 강조시의 각속도(회전회수/sec)
	private const float RTT_CHOCOBOX_DURATION = 2.0f ;	// RTT 초코상자 강조 진행 시간(sec)
	#endregion
	
	#region 외부(인스펙터) 변수
	public GameScene	m_GameScene;		
	#endregion
	
	#region 내부(일반) 변수
	GameObject	m_ChocoBoxTextObj ;			//초코상자 텍스트 오브젝트
	GameObject	m_ChocoBoxBtnObj ;			//초코상자 버튼 오브젝트
	GameObject	m_ChocoBoxBGObj ;			//초코상자 배경 초코상자 조각 오브젝트
	GameObject	m_ChocoBoxRTTBGObj ;		//초코상자 RTT 배경 초코상자 오브젝트
	GameObject	m_RTTCameraObj ;			//RTT 카메라 오브젝트
	GameObject	m_RTTChocoBoxObj ;			//RTT 초코상자 오브젝트
	GameObject	m_StarParticleObj ;		//별 파티클 오브젝트
	
	SpriteText	m_ChocoBoxTextCtrl;		//초코상자 텍스트 컨트롤
	UIButton	m_ChocoBoxUIBtn;			//초코상자 버튼 컨트롤
	ParticleSystem 	m_StarParticle;		//별파티클 효과 처리 컨트롤

	float		m_RttChocoBoxVelocity ;	// RTT 초코상자 현재 각속도(회전회수/sec)
	float		m_RttChocoBoxVDeltaTime ;	// RTT 초코상자 각속도 강조 적용 경과 시간(sec)
	
	int m_ChocoBoxCount;
	
	MyInfoUI	m_MyInfoUI;
	#endregion
	
	
	#region 외부의 변수
	readonly bool RTT_CHOCOBOX_ICON = true ;	//TRUE : RTT 초코상자(3D), FALSE : 2D Texture 초코상자
	#endregion
	
	#region 유니티 시작 함수
	//-------------------------------------------------
	//	게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start () 
	{
		//게임 오브젝트 초기화
		FindGameObjects();
		SetRTTChocoBoxIcon() ;
		
		if(RTT_CHOCOBOX_ICON){				//RTT 초코상자 사용 여부
			m_RttChocoBoxVelocity = RTT_CHOCOBOX_VELOCITY ;	// 초코상자 월드 이동 속도.
			m_RttChocoBoxVDeltaTime = 0.0f ;	// 초코상자 움직임 강조 종료 DELTA 시간.
		}
		
		
	}
	
	//-------------------------------------------------
	void Update () 
	{
		if(RTT_CHOCOBOX_ICON){	//RTT 초코상자 사용 여부
			UpdateRTTChocoBoxIcon();
		}
	}	

	#endregion
	
	#region 초코상자 길이 변경
	// 초코상자 개수.
	public int ChocoBox{
		set{
			m_ChocoBoxCount = value;
			m_ChocoBoxCount = (m_ChocoBoxCount < 0) ? 0 : m_ChocoBoxCount ;	//최소 0
			m_ChocoBoxTextCtrl.Text = m_ChocoBoxCount.ToString();
			
			m_StarParticle.Play();
		}
	}	
	#endregion
	
	#region 펀칭(게이지 눌릴때 생기는 효과) 액션
	//-------------------------------
	//	초코상자 게이지 펀칭 액션
	//-------------------------------
	public void PunchChocoBoxUI(){
		m_ChocoBoxUIBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);	//버튼 Stage 변경
		m_ChocoBoxUIBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);	//버튼 Stage 변경
		
		if(RTT_CHOCOBOX_ICON){	//RTT 초코상자 사용 여부
			m_RttChocoBoxVDeltaTime = RTT_CHOCOBOX_DURATION ;	// 강조 적용 시간.
		}
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects(){
		//초코상자 버튼 접근 초기화
		m_ChocoBoxUIBtn
				= gameObject.GetComponent<UIButton>() ;
		//초코상자 텍스트 오브젝트 초기화
		m_ChocoBoxTextObj
				= transform.FindChild("ChocoBoxText").gameObject ;
		
		//RTT 비사용시, 2D Texture 초코상자 접근 초기화
		m_ChocoBoxBtnObj
				= transform.FindChild("ChocoBoxBtn").gameObject;
		m_ChocoBoxBGObj
				= m_ChocoBoxBtnObj.transform.FindChild("ChocoBoxImage").gameObject ;
		m_ChocoBoxRTTBGObj
				= m_ChocoBoxBtnObj.transform.FindChild("ChocoBoxImageRTT").gameObject;
		
		//RTT 사용시, RTT 초코상자 오브젝트 접근 초기화
		m_RTTCameraObj
				= transform.FindChild("RTTCamera").gameObject ;
		m_RTTChocoBoxObj
				= m_RTTCameraObj.transform.FindChild("RTTChocoBox").gameObject ;
		m_StarParticleObj = transform.FindChild("StarParticle").gameObject;
		
		//초코상자 텍스트 컴포넌트 참조 초기화
		m_ChocoBoxTextCtrl 
				= m_ChocoBoxTextObj.GetComponent<SpriteText>();
		//별 파티클 효과 초기화
		m_StarParticle = m_StarParticleObj.GetComponent<ParticleSystem>();		
		
		//더블 터치 방지 설치
		var doubleTouchSafe = m_ChocoBoxBtnObj.AddComponent<SimpleButtonDele>();
		doubleTouchSafe.m_OnButtonClick = ShowThemeShopPopup ;
	}
	#endregion
	
	//--------------------------------
	//	cacao shop 팝업창 다운 callback
	//--------------------------------
	public void CacaoShopDele(){
		m_GameScene.GameUIMgr.UpdateCacaoUI();
	}
	
	//--------------------------------
	//	theme shop 팝업창 다운 callback
	//--------------------------------
	public void ThemeShopDele(){
		m_GameScene.GameUIMgr.UpdateCacaoUI();
	}
	
	//--------------------------------
	//	theme shop 팝업창 출력
	//--------------------------------
	void ShowThemeShopPopup(){
		var popItem =  GL.Inst.PopupMgr.ShowPopup(PopupType.ThemeShop) as ThemeShopPopup;
		popItem.m_GameScene = m_GameScene ;
	}
	
	#region RTT 초코상자
	//-------------------------------
	//	초코상자 아이콘을 RTT, Texture 상자 설정
	//-------------------------------
	void SetRTTChocoBoxIcon(){
		m_ChocoBoxBGObj
			.SetActiveRecursively(!RTT_CHOCOBOX_ICON);//2D Texture 초코상자
		m_ChocoBoxRTTBGObj
			.SetActiveRecursively(RTT_CHOCOBOX_ICON);//RTT, 초코상자 배경 초코상자
		m_RTTCameraObj
			.SetActiveRecursively(RTT_CHOCOBOX_ICON);//RTT, 초코상자 카메라
	}
	
	//-------------------------------
	//	RTT 초코상자 이동 속도 변화 처리
	//-------------------------------
	void UpdateRTTChocoBoxIcon(){
		//초코상자 아이콘 이동 적용(일정시간이 지나면 강조 효과제거, 이동 속도 회복)
		m_RttChocoBoxVDeltaTime -= Time.deltaTime;
		if(m_RttChocoBoxVDeltaTime > 0){
			m_RttChocoBoxVelocity = RTT_CHOCOBOX_VELOCITY_UP ;
		}else{
			m_RttChocoBoxVDeltaTime = 0.0f;
			if(m_ChocoBoxCount > 0)
				m_RttChocoBoxVelocity = RTT_CHOCOBOX_VELOCITY ;
			else
				m_RttChocoBoxVelocity = 0.0f ;
		}
		
		// 초코상자 아이콘 이동 적용
		m_RTTChocoBoxObj.transform.RotateAround(
					Vector3.up, 
					Mathf.PI * 2 * m_RttChocoBoxVelocity * Time.deltaTime);
	}
	#endregion
}

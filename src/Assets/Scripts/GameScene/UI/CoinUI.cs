/// <summary>
/// 게임씬 초코볼 UI
/// Task : 현재 초코볼 갯수
/// </summary>
using UnityEngine;

/// <summary>
/// Shows the Coin count as text, a 10-step gauge icon, and the remaining-time text.
/// </summary>
[AddComponentMenu("Project/Scenes/GameScene/UI/CoinUI")]
public class CoinUI : MonoBehaviour 
{
	#region 로컬 상수
	private const int	ICON_IMAGE_COUNT = 10 ;	//아이콘 이미지 개수
	private const string ICON_IMAGE_PATH 
										= "Textures/GameScene/" ;	//아이콘 이미지 경로
	private const string ICON_IMAGE_NAME 
										= "coin_" ;	//아이콘 이미지 이름
	
	private const string TIME_TEXT_FORMAT
										= ":{0:00}" ;
	#endregion
	
	#region 내부(일반) 변수
	GameObject	m_CoinImageObj;				//초코볼 이미지 오브젝트
	GameObject	m_CoinTextObj;				//초코볼 텍스트 오브젝트
	GameObject	m_CoinTimeTextObj;			//초코볼 약속 시간까지 남은시간 텍스트 오브젝트
	
	UIButton	m_CoinUIBtn;				//펀칭 액션을 갖는 초코볼 버튼
	
	SpriteText	m_CoinTextCtrl;				//초코볼 텍스트 컨트롤
	SpriteText	m_CoinTimeTextCtrl;			//초코볼 약속 시간까지 남은시간 텍스트 컨트롤
	
	Texture2D[]	m_IconTextures ;			//아이콘 이미지 텍스쳐
	int 		m_CoinMaxValue ;			//게이지 용 초코볼 제이지
	#endregion
	#region 유니티 시작 함수
	//-------------------------------------------------
	//	게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start () 
	{
		//게임 오브젝트 초기화
		FindGameObjects();
		LoadTextures();
		
		// CoinMax must be set before Coin, because Coin divides by m_CoinMaxValue; its floor of 1
		// prevents division by zero.
		CoinMax = 1 ;
		Coin = 0 ;
	}
	//-------------------------------------------------
	void Update () 
	{
	}
	//-------------------------------------------------
	#endregion
	
	#region 초코볼 정보 갱신
	//-------------------------------
	//	초코볼 갯수 변경
	//-------------------------------
	public int Coin{
		set{
			value = (value < 0) ? 0 : value;	//최소 0
			// The text shows the full count even above the cap; only the gauge below is clamped.
			m_CoinTextCtrl.Text
					= value.ToString() ;
			
			value = (value > m_CoinMaxValue) ? m_CoinMaxValue : value ;	//플레이어 초코볼 제이지의 최대에 대해 상대값 Coin
			// Adding half a gauge step rounds to the nearest of the 9 steps. For example, with max
			// 90 the offset is 5: Coin 45 gives (int)(9*50/90) = 5, and Coin 90 gives (int)(9.5) =
			// 9, so the index stays within 0-9.
			int coinGaugeValue
					= value + (int)(m_CoinMaxValue / 9.0f * 50 / 100) ;	//현재 초코볼에 대한 이미지 사선경계 아이콘의 차이의 절반을 제외한 값
			int gaugeIndex
					= (int)((float)(9 * coinGaugeValue) / (float)m_CoinMaxValue);
			// With max 90, Coin 1 gives index 0; forcing 1 keeps any nonzero count from looking
			// empty.
			if(value > 0 && gaugeIndex == 0)
			{
				gaugeIndex = 1;
			}
			m_CoinImageObj.renderer.material.mainTexture
					= m_IconTextures[gaugeIndex] ;
		}
	}	//초코볼 갯수 변경
	
	//-------------------------------
	//	최대 게이지 설정
	//-------------------------------
	public int CoinMax{
		set{
			value = (value < 1) ? 1 : value;	//최소 1
			m_CoinMaxValue = value ;
		}
	}	//게이지 용 초코볼 제이지
	//-------------------------------
	//	약속 시간까지 남은시간 텍스트 설정
	//-------------------------------
	public float CoinTime{
		set{
			// The "00" format rounds to a whole number, so 7.4 shows ":07".
			m_CoinTimeTextCtrl.Text
					= string.Format(TIME_TEXT_FORMAT, value) ;
		}
	}	//약속 시간까지 남은시간 텍스트 설정
	#endregion
	
	#region 펀칭(게이지 눌릴때 생기는 효과) 액션
	//------------------
	//	코인 게이지 펀칭 액션
	//------------------
	public void PunchCoinUI(){
		// Switching to NORMAL and then DISABLED gives the pressed effect; the button is always
		// left DISABLED.
		m_CoinUIBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);	//버튼 Stage 변경
		m_CoinUIBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);	//버튼 Stage 변경
	}
	#endregion
	
	#region UI 표시 관리
	//-----------------
	//	남은 시간 텍스트 표시 여부
	//-------------------------------
	public void ShowCoinTimeUI(bool show){
		m_CoinTimeTextObj
				.SetActiveRecursively(show);	//약속 시간까지 남은시간 텍스트 Show/Hide
		// Clears the text so stale time is not shown when the object is re-enabled.
		if(show == false){
			m_CoinTimeTextCtrl.Text	//텍스트 초기화
					= string.Empty ;
		}
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects(){
		//초코볼 버튼 접근 초기화
		m_CoinUIBtn
				= gameObject.GetComponent<UIButton>();
		//초코볼 이미지 오브젝트 초기화(게이지 초코볼)
		m_CoinImageObj
				= transform.FindChild("CoinImage").gameObject ;
		//초코볼 텍스트 오브젝트 초기화
		m_CoinTextObj
				= transform.FindChild("CoinText").gameObject ;
		//초코볼 약속 시간까지 남은시간 텍스트 오브젝트 초기화
		m_CoinTimeTextObj
				= transform.FindChild("CoinTimeText").gameObject ;
		
		//초코볼 텍스트 컴포넌트 참조 초기화
		m_CoinTextCtrl 
				= m_CoinTextObj.GetComponent<SpriteText>();
		//초코볼 약속 시간까지 남은시간 텍스트 컴포넌트 참조 초기화
		m_CoinTimeTextCtrl 
				= m_CoinTimeTextObj.GetComponent<SpriteText>();
	}
	#endregion
	
	#region 리소스 로드
	//-------------------------------
	//	리소스 Texture 로드
	//-------------------------------
	void LoadTextures(){
		// Loads coin_0 to coin_9, one per gauge index produced by Coin.
		m_IconTextures = new Texture2D[ICON_IMAGE_COUNT] ;
		for(int i=0 ; i < ICON_IMAGE_COUNT ; i++){
			m_IconTextures[i] 
				= Resources.Load(
					string.Format(
						ICON_IMAGE_PATH + ICON_IMAGE_NAME + "{0:0}",
						i
					)
				) as Texture2D ;
		}
	}
	#endregion
}

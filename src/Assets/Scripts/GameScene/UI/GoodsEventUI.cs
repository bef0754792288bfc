/// <summary>
/// 게임씬 이벤트 UI
/// Task : 현재 이벤트 아이템 갯수
/// </summary>
using UnityEngine;

/// <summary>
/// Shows the event item count as "count/max" and spins the event item under the RTT camera.
/// </summary>
[AddComponentMenu("Project/Scenes/GameScene/UI/GoodsEventUI")]
public class GoodsEventUI : MonoBehaviour 
{
	#region 로컬 상수
	private const string UI_TEXT_FORMAT
		= "{0}/{1}" ;	//타겟아이템현황/최대보유량 형태
	
	/// <summary>
	/// Velocities are in revolutions per second.
	/// </summary>
	private const float RTT_GOODSITEM_VELOCITY = 0.125f ;	// RTT 타겟 아이템의 기본 각속도(회전회수/sec)
	private const float RTT_GOODSITEM_VELOCITY_UP = 0.3f ;	// RTT 타겟 아이템 강조시의 각속도(회전회수/sec)
	private const float RTT_GOODSITEM_DURATION = 2.0f ;	// RTT 타겟 아이템 강조 진행 시간(sec)
	#endregion
	
	#region 외부(인스펙터) 변수
	public GameScene	m_GameScene;		
	#endregion
	
	#region 내부(일반) 변수
	GameObject	m_GoodsItemTextObj ;		//타겟 아이템 텍스트 오브젝트
	GameObject	m_GoodsItemBtnObj ;			//타겟 아이템 버튼 오브젝트
	GameObject	m_RTTCameraObj ;			//RTT 카메라 오브젝트
	GameObject	m_RTTGoodsItemObj ;			//RTT 타겟 아이템 오브젝트
	GameObject	m_StarParticleObj ;			//별 파티클 오브젝트
	
	SpriteText	m_GoodsItemTextCtrl;		//타겟 아이템 텍스트 컨트롤
	UIButton	m_GoodsItemUIBtn;			//타겟 아이템 버튼 컨트롤
	ParticleSystem 	m_StarParticle;			//별파티클 효과 처리 컨트롤
	
	float		m_RttGoodsItemVelocity ;	// RTT 타겟 아이템 현재 각속도(회전회수/sec)
	float		m_RttGoodsItemVDeltaTime ;	// RTT 타겟 아이템 각속도 강조 적용 경과 시간(sec)
	
	int			m_ItemCount ;				//현재보유 아이템
	int			m_ItemMaxCount ;			//최대보유 아이템
	#endregion
	
	/// <summary>
	/// Must be assigned before Start, because FindGameObjects uses it to fetch the item.
	/// </summary>
	public CoinType m_EventItemType;
	
	
	#region 유니티 시작 함수
	//-------------------------------------------------
	//	게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start () 
	{
		//게임 오브젝트 초기화
		FindGameObjects();
		
		m_RttGoodsItemVelocity = RTT_GOODSITEM_VELOCITY ;	// 타겟 아이템 월드 이동 속도.
		m_RttGoodsItemVDeltaTime = 0.0f ;	// 타겟 아이템 움직임 강조 종료 DELTA 시간.
	}
	
	//-------------------------------------------------
	void Update () 
	{
		if(m_RTTGoodsItemObj != null)
		{				//RTT 타겟아이템
			UpdateRTTGoodsItemIcon();
		}
	}	

	#endregion
	
	#region 타겟 아이템 갯수
	//-------------------------------
	//	 보유 현재 타겟 아이템 갯수 및 텍스트 설정
	//-------------------------------
	public int GoodsItem{
		set{
			// Only the count is clamped to 0; GoodsItemMax is stored as given.
			m_ItemCount = value ;
			m_ItemCount = (m_ItemCount < 0) ? 0 : m_ItemCount ;	//최소 0
			
			m_GoodsItemTextCtrl.Text
				= GetUIText();
			
			if(m_ItemCount > 0)
			{
				m_StarParticle.Stop();
			}
			else
			{
				m_StarParticle.Stop();
			}
		}
	}
	
	//-------------------------------
	//	타겟 아이템 최대 게이지 설정
	//-------------------------------
	public int GoodsItemMax{
		set{
			m_ItemMaxCount = value ;
			m_GoodsItemTextCtrl.Text
				= GetUIText() ;
		}
	}	//타겟 아이템 최대 게이지
	#endregion
	
	#region 펀칭(게이지 눌릴때 생기는 효과) 액션
	//-------------------------------
	//	타겟 아이템 게이지 펀칭 액션
	//-------------------------------
	public void PunchGoodsItemUI(){
		m_GoodsItemUIBtn.SetControlState(UIButton.CONTROL_STATE.NORMAL);	//버튼 Stage 변경
		m_GoodsItemUIBtn.SetControlState(UIButton.CONTROL_STATE.DISABLED);	//버튼 Stage 변경
		// A repeated punch restarts the 2-second emphasis rather than extending it.
		m_RttGoodsItemVDeltaTime = RTT_GOODSITEM_DURATION ;				// 강조 적용 시간.
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects(){
		//타겟 아이템 버튼 접근 초기화
		m_GoodsItemUIBtn
				= gameObject.GetComponent<UIButton>() ;
		//타겟 아이템 텍스트 오브젝트 초기화
		m_GoodsItemTextObj
				= transform.FindChild("GoodsItemText").gameObject ;
		m_GoodsItemBtnObj
				= transform.FindChild("GoodsItemBtn").gameObject;
		//RTT 카메라 오브젝트 접근 초기화
		m_RTTCameraObj
				= transform.FindChild("RTTCamera").gameObject ;
		
		//별 파티클 오브젝트 초기화
		m_StarParticleObj = transform.FindChild("StarParticle").gameObject;
		
		// A null item leaves the icon static, because Update skips the rotation.
		m_RTTGoodsItemObj 
				= m_GameScene.GameMgr.GetGoodsEventItem(m_EventItemType);
		if(m_RTTGoodsItemObj != null)
		{
			// The item is reparented under the RTT camera, placed 3.5 units in front of it, and
			// tilted 50 degrees about x.
			m_RTTGoodsItemObj.transform.parent = m_RTTCameraObj.transform;
			m_RTTGoodsItemObj.transform.localPosition = new Vector3(0, 0, 3.5f);
			
			Vector3 rot;
			rot = m_RTTGoodsItemObj.transform.localRotation.eulerAngles;
			rot.x += 50;
			m_RTTGoodsItemObj.transform.localRotation = Quaternion.Euler(rot);
		}
		
		m_GoodsItemTextCtrl 
				= m_GoodsItemTextObj.GetComponent<SpriteText>();
		
		//별 파티클 효과 초기화
		m_StarParticle = m_StarParticleObj.GetComponent<ParticleSystem>();
		
		//더블 터치 방지
		var simpleButton = m_GoodsItemBtnObj.AddComponent<SimpleButtonDele>();
		simpleButton.m_OnButtonClick = m_GameScene.ShowGoodsItemInfo ;
	}
	#endregion

	#region RTT 타겟 아이템
	
	/// <summary>
	/// The angle is 2π × revolutions/sec × deltaTime, in radians. For example, 0.125 rev/s at 60
	/// fps turns about 0.0131 rad per frame, a full turn every 8 seconds.
	/// </summary>
	void UpdateRTTGoodsItemIcon(){
		//타겟아이템 아이콘 이동 적용(일정시간이 지나면 강조 효과제거, 이동 속도 회복)
		m_RttGoodsItemVDeltaTime -= Time.deltaTime;
		if(m_RttGoodsItemVDeltaTime > 0){
			m_RttGoodsItemVelocity = RTT_GOODSITEM_VELOCITY_UP ;
		}else{
			// The timer is held at 0 so that it does not keep decreasing between punches.
			m_RttGoodsItemVDeltaTime = 0.0f;
			m_RttGoodsItemVelocity = RTT_GOODSITEM_VELOCITY ;
		}
		
		// 타겟 아이템 아이콘 이동 적용
		m_RTTGoodsItemObj.transform.RotateAround(
					Vector3.up, 
					Mathf.PI * 2 * m_RttGoodsItemVelocity * Time.deltaTime);
	}
	#endregion
	
	string GetUIText()
	{
		return string.Format(UI_TEXT_FORMAT,
			m_ItemCount,
			m_ItemMaxCount
		);
	}
}

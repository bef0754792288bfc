/// <summary>
/// Bomb 제한시간 표시
/// </summary>
using UnityEngine;

/// <summary>
/// Shows the bomb block's remaining time on four digit sprites: Update polls the scene's bomb flag
/// each frame, TimeCallNum splits the player's BombDeltaTime into four digits, and TimeSetTexture
/// maps each digit to a loaded texture and tints the set by urgency.
/// </summary>
[AddComponentMenu("Project/Scenes/GameScene/UI/BombTimeUI")]
public class BombTimeUI : MonoBehaviour {
	
	#region 로드 리소스 경로
	const string TIMENUM_L_RES_PATH 
		= "Textures/GameScene/Bomb/count_LN{0}";	//숫자
	const string TIMENUM_S_RES_PATH 
		= "Textures/GameScene/Bomb/count_SN{0}";	//숫자
	
	/// <summary>
	/// One texture per decimal digit, so a digit value 0 to 9 is used directly as the array index.
	/// </summary>
	const int ITEMFONT_COUNT = 10;					//숫자 수
	#endregion
	
	#region 외부(인스펙터) 변수
	public GameScene m_GameScene ;
	#endregion
	
	#region 내부(일반) 변수
	//리소스 Texture2D 변수
	Texture2D[] m_timeBombLTextures ;   //[중]Texture버퍼
	Texture2D[] m_timeBombSTextures ;   //[소]Texture버퍼
	/// <summary>
	/// Holds the four textures chosen for the current frame, in slot order Time1 to Time4.
	/// </summary>
	Texture2D[] m_timeTempTextures ;	//임시 Texture버퍼
	//게임오브젝트
	GameObject m_BombUIObj = null ;		//타임다이얼
	GameObject m_Time1Obj = null ;		//시간1(분)
	GameObject m_Time2Obj = null ;		//시간2(분)
	GameObject m_Time3Obj = null ;		//시간3(초)
	GameObject m_Time4Obj = null ;		//시간4(초)
	GameObject m_AlarmObj = null ;		//알림 표시
	AnimationClip m_AnimAlarm = null ;	//알림 표시 Animation
	
	//폭발블럭 제한시간
	string[] TimeTxt=new string[4];		//제한시간 String 배열
	public bool SetBombTime;			//폭발블럭 설치하면 활성화
	/// <summary>
	/// Last BombDeltaTime read by TimeCallNum.
	/// </summary>
	public float SetTime;
	#endregion
	
	#region 유니티 시작 함수
	//-------------------------------------------------
	//  게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start () 
	{
		//게임 오브젝트 초기화
		FindGameObjects();
		LoadTextures(); //리소스 Texture 초기화
	}
	//-------------------------------------------------
	void Update () 
	{
		// Runs every frame: while the bomb is set, the digits are rebuilt from the current time;
		// otherwise the dial is hidden and the alarm switched off, which is the only place the
		// alarm is turned off again.
		if(m_GameScene.m_BombSet == true){
			ShowUI(true);
			TimeCallNum();
		} else {
			ShowUI(false);
			m_AlarmObj.SetActiveRecursively(false);
		}
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects(){
		// GameObject.Find searches the whole scene by name, not just this object's children, so
		// the dial is found wherever it sits in the hierarchy.
		m_BombUIObj = GameObject.Find("TimeBG");
		m_Time1Obj = m_BombUIObj.transform.FindChild("Time1").gameObject ;
		m_Time2Obj = m_BombUIObj.transform.FindChild("Time2").gameObject ;
		m_Time3Obj = m_BombUIObj.transform.FindChild("Time3").gameObject ;
		m_Time4Obj = m_BombUIObj.transform.FindChild("Time4").gameObject ;
		m_AlarmObj = m_BombUIObj.transform.FindChild("ShowAlarm").gameObject ;
		
		// The dial starts hidden with its alarm off until Update sees the bomb set.
		m_AlarmObj.SetActiveRecursively(false);
		ShowUI(false);
	}
	#endregion
	
	#region 리소스 로드
	//-------------------------------
	//	리소스 Texture 로드
	//-------------------------------
	void LoadTextures(){
		m_timeBombLTextures = new Texture2D[ITEMFONT_COUNT] ;
		m_timeBombSTextures = new Texture2D[ITEMFONT_COUNT] ;
		m_timeTempTextures = new Texture2D[4] ;
		
		for(int i=0; i<ITEMFONT_COUNT; i++){
			// Large and small variants of the same digit share index i: the large ones are used
			// for the two leading slots, the small ones for the trailing two.
			m_timeBombLTextures[i] 
				= Resources.Load(string.Format(TIMENUM_L_RES_PATH, i)) as Texture2D;
			m_timeBombSTextures[i] 
				= Resources.Load(string.Format(TIMENUM_S_RES_PATH, i)) as Texture2D;
		}
	}
	#endregion
	
	#region UI 표시 여부
	//-------------------------------
	//	타임다이얼 UI 출력
	//-------------------------------
	void ShowUI(bool chk){
		// Visibility is switched only by moving the dial along z, to 40 when shown and -100 when
		// hidden; x and y are kept, and the object stays active.
		if(chk == true){
			m_BombUIObj.transform.position
				= new Vector3(m_BombUIObj.transform.position.x, m_BombUIObj.transform.position.y, 40.0f);
		} else {
			m_BombUIObj.transform.position
				= new Vector3(m_BombUIObj.transform.position.x, m_BombUIObj.transform.position.y, -100.0f);
		}
	}
	#endregion
	
	#region 폭발블록 제한시간
	//-------------------------------
	//	텍스처 설정
	//-------------------------------
	void TimeCallNum(){
		SetTime = DM.Inst.PlayerData.BombDeltaTime ;
		// The invariant culture keeps '.' as the decimal separator, which the Split below depends
		// on.
		string timeText = SetTime.ToString("0.0######", System.Globalization.CultureInfo.InvariantCulture);
		int arrayLength =timeText.Substring(timeText.IndexOf('.')).Length;
		char[] separators={'.'};
		string[] timeArray = timeText.Split(separators);
		
		// The integer part becomes two leading digits and the fractional digits, padded to two,
		// become the trailing pair: 12.5 gives "12" and "50", so digits 1, 2, 5, 0; 3.25 gives
		// "03" and "25".
		string minute=string.Format("{00:00}", int.Parse(timeArray[0]));
		string second=timeArray[1].PadRight(2, '0');
		
		int[] digits=new int[4];
		
		digits[0] = System.Convert.ToInt16(minute.Substring(0, 1));
		digits[1]=System.Convert.ToInt16(minute.Substring(1, 1));
		
		digits[2]=System.Convert.ToInt16(second.Substring(0, 1));
		digits[3]=System.Convert.ToInt16(second.Substring(1, 1));
		
		TimeSetTexture(digits[0], digits[1], digits[2], digits[3]);
	}
	
	void TimeSetTexture(int T1, int T2, int T3, int T4){
		// When both leading digits are zero, slots 1 to 3 show zero textures and slot 0 keeps its
		// previous texture.
		if(T1 < 1 && T2 < 1){
			m_timeTempTextures[1] = m_timeBombLTextures[0];
			m_timeTempTextures[2] = m_timeBombSTextures[0];
			m_timeTempTextures[3] = m_timeBombSTextures[0];
		} else {
			m_timeTempTextures[0] = m_timeBombLTextures[T1];
			m_timeTempTextures[1] = m_timeBombLTextures[T2];
			m_timeTempTextures[2] = m_timeBombSTextures[T3];
			m_timeTempTextures[3] = m_timeBombSTextures[T4];
		}
		
		m_Time1Obj.renderer.material.mainTexture = m_timeTempTextures[0];
		m_Time2Obj.renderer.material.mainTexture = m_timeTempTextures[1];
		m_Time3Obj.renderer.material.mainTexture = m_timeTempTextures[2];
		m_Time4Obj.renderer.material.mainTexture = m_timeTempTextures[3];
		// All four digits turn red at 10 or less remaining, green above that.
		if(DM.Inst.PlayerData.BombDeltaTime <= 10.0f){
			m_Time1Obj.renderer.material.color = Color.red;
			m_Time2Obj.renderer.material.color = Color.red;
			m_Time3Obj.renderer.material.color = Color.red;
			m_Time4Obj.renderer.material.color = Color.red;
		} else {
			m_Time1Obj.renderer.material.color = Color.green;
			m_Time2Obj.renderer.material.color = Color.green;
			m_Time3Obj.renderer.material.color = Color.green;
			m_Time4Obj.renderer.material.color = Color.green;
		}
		
		// Once the time reaches 6 or less the alarm is shown and stays on until the bomb flag
		// clears.
		if(DM.Inst.PlayerData.BombDeltaTime <= 6.0f){
			m_AlarmObj.SetActiveRecursively(true);
		}
	}
	#endregion
}

/// <summary>
/// 게임씬 초코꼬 UI
/// Task : 현재 초코꼬 수량
/// </summary>
using UnityEngine;

/// <summary>
/// Shows the current Cacao count as text.
/// </summary>
[AddComponentMenu("Project/Scenes/GameScene/UI/CacaoUI")]
public class CacaoUI : MonoBehaviour 
{
	#region 내부(일반) 변수
	GameObject	m_CacaoTextObj;	//초코꼬 텍스트 오브젝트
	SpriteText	m_CacaoTextCtrl;//초코꼬 텍스트 컨트롤
	#endregion
	#region 유니티 시작 함수
	//-------------------------------------------------
	//	게임 오브젝트 초기화 - 같은 폴더의 메서드 사용
	//-------------------------------------------------
	void Start () 
	{
		//게임 오브젝트 초기화
		FindGameObjects();
	}
	//-------------------------------------------------
	void Update () 
	{
	}
	//-------------------------------------------------
	#endregion
	
	#region 초코꼬 정보 갱신
	//-------------------------------
	//	초코꼬 갯수
	//-------------------------------
	public int Cacao{
		// Write-only. Negative values display as 0. Setting it before Start throws, because the
		// text control is found in Start.
		set{
			value = (value < 0) ? 0 : value;	//최소 0
			
			m_CacaoTextCtrl.Text
					= value.ToString() ;
		}
	}
	#endregion
	
	#region 게임오브젝트 처리
	//-------------------------------
	//	게임 오브젝트 초기화
	//-------------------------------
	void FindGameObjects(){
		//초코꼬 텍스트 오브젝트 초기화
		m_CacaoTextObj
				= transform.FindChild("CacaoText").gameObject ;
		//초코꼬 텍스트 컴포넌트 참조 초기화
		m_CacaoTextCtrl 
				= m_CacaoTextObj.GetComponent<SpriteText>();
	}
	#endregion
}

using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/FriendListInviteUI")]
public class FriendListInviteUI : MonoBehaviour
{
	#region INSTANCE_VAILABLE
	
	public FriendScene 			m_FriendScene;
	
	#endregion
	#region PRIVATE
	
	private GameObject 			m_InviteButtonObj;			// 초대 버튼 게임오브젝트
	private GameObject 			m_PressedObj;				// Pressed시 출력되는 게임오브젝트
	
	#endregion
	
	#region UNITY_FUNCTION

	private void Start()
	{
		FindGameObjects();
	}

	private void Update()
	{
		
	}
	
	#endregion
	#region PRIVATE
	
	private void FindGameObjects()
	{
		// 초대 버튼에 이벤트를 붙여준다
		m_InviteButtonObj = this.gameObject.transform.FindChild("InviteBtn").gameObject;
		// m_FriendScene must be assigned before Start runs, because the delegate is taken from it
		// here.
		m_InviteButtonObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = m_FriendScene.ShowInvitePopup;		// 초대하기 팝업 표시 델리게이트 세팅
	}
	
	#endregion
}

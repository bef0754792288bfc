/*
 * Wires the friend scene's buttons to FriendScene actions and tab switches, and owns the
 * empty-list notice. m_FriendScene must be assigned before Start, because FindGameObjects binds
 * its methods as click handlers.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/FriendSceneButtons")]
public class FriendSceneButtons : MonoBehaviour
{
	#region CONST_PRIVATE

	private const string EMPTY_LIST_MESSAGE = "아직 하트 점수를 보낸 친구가 없습니다.\n친구를 초대해 보세요!";

	#endregion
	#region INSTANCE_VAILABLE

	public FriendScene 			m_FriendScene;

	#endregion
	#region PRIVATE

	private GameObject			m_EmptyTextObj;				// 리스트가 비었을때 출력되는 게임오브젝트
	private GameObject			m_KakaoStoryBtnObj;			// 카카오스토리 버튼 게임오브젝트

	#endregion

	#region UNITY_FUNCTION

	private void Start()
	{
		FindGameObjects();
	}

	#endregion
	#region PUBLIC

	public void SetFriendListEmpty(bool empty)
	{
		m_EmptyTextObj.SetActiveRecursively(empty);
	}

	#endregion
	#region PRIVATE

	private void FindGameObjects()
	{
		m_EmptyTextObj = gameObject.transform.FindChild("EmptyText").gameObject;
		m_EmptyTextObj.GetComponent<SpriteText>().Text = EMPTY_LIST_MESSAGE;
		// Stays hidden until SetFriendListEmpty(true) is called.
		m_EmptyTextObj.SetActiveRecursively(false);

		AddButtonDele("StartBtn").m_OnButtonClick = m_FriendScene.StartGame;
		AddButtonDele("ScoreTabBtn").m_OnButtonClick = OnScoreTabBtnClick;
		AddButtonDele("HeartTabBtn").m_OnButtonClick = OnHeartTabBtnClick;
		AddButtonDele("MessageBtn").m_OnButtonClick = m_FriendScene.ShowMessagePopup;
		AddButtonDele("InviteBtn").m_OnButtonClick = m_FriendScene.ShowInvitePopup;
		AddButtonDele("ThemeBtn").m_OnButtonClick = m_FriendScene.ShowThemePopup;
		AddButtonDele("SettingBtn").m_OnButtonClick = m_FriendScene.ShowSettingPopup;
		AddButtonDele("LastRankingBtn").m_OnButtonClick = m_FriendScene.ShowLastRankingPopup;
		AddButtonDele("KakaoStoryBtn").m_OnButtonClick = m_FriendScene.ShowKakaoStory;

		// 카카오스토리를 쓸 수 없으면 버튼을 감춘다
		m_KakaoStoryBtnObj = gameObject.transform.FindChild("KakaoStoryBtn").gameObject;
		// The click handler is attached above in either case, so only visibility depends on the
		// availability check.
		m_KakaoStoryBtnObj.SetActiveRecursively(GL.Inst.KakaoMgr.IsKakaoStoryAvailable());
	}

	private SimpleButtonDele AddButtonDele(string btnName)
	{
		// Each call adds a new SimpleButtonDele, so this must run once per button; a misspelled
		// child name makes FindChild return null and throws here.
		return gameObject.transform.FindChild(btnName).gameObject.AddComponent<SimpleButtonDele>();
	}

	private void OnScoreTabBtnClick()
	{
		// The score and heart tabs differ only in the RankType passed to SetRankList.
		m_FriendScene.SetRankList(FriendScene.RankType.Score);
	}

	private void OnHeartTabBtnClick()
	{
		m_FriendScene.SetRankList(FriendScene.RankType.Heart);
	}

	#endregion
}

using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/HeartListItemUI")]
public class HeartListItemUI : FriendListItemUI
{
	protected override int GetRank()
	{
		return m_FriendData.HeartRank;
	}

	protected override int GetScore()
	{
		return m_FriendData.HeartScore;
	}

	protected override void OnGiftBtnClick()
	{
		if(IsMine() || m_FriendData.MsgBlocked)
		{
			return;
		}

		m_FriendScene.SendGift(m_FriendData, this);
	}
}

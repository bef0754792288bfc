/*
 * Badge showing the number of waiting messages. Start looks up its CountText label, so Count must
 * be set only after Start has run.
 */
using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/MessageCountUI")]
public class MessageCountUI : MonoBehaviour
{
	public FriendScene m_FriendScene = null;

	private GameObject		m_CountTextObj		= null;
	private SpriteText		m_CountText			= null;

	#region MonoBehaviour Functions

	void Start()
	{
		FindGameObjects();
	}

	#endregion

	#region Properties

	// 받은 메시지가 없으면 카운트 표시를 감춘다
	public int Count
	{
		// For example, 3 writes "3" and shows the badge, while 0 still writes "0" but deactivates
		// the whole object.
		set
		{
			m_CountText.Text = value.ToString();
			gameObject.SetActiveRecursively(value > 0);
		}
	}

	#endregion

	#region Other Functions

	private void FindGameObjects()
	{
		m_CountTextObj 		= gameObject.transform.FindChild("CountText").gameObject;

		m_CountText 		= m_CountTextObj.GetComponent<SpriteText>();
	}

	#endregion
}

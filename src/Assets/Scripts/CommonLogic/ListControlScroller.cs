/*
 * Scrolls a list by moving this transform so that a chosen child sits where the list started.
 * Start records that position, makes every child a button that scrolls to itself, and focuses
 * m_InitialChildIndex. ScrollTo ignores indices that are out of range or already focused.
 * Otherwise it passes the new and the previous child to the drag-start delegate, shifts the list,
 * and reports the new focus.
 */
using UnityEngine;
using System;

[AddComponentMenu("Project/ETC/SimpleLogic/ListControlScroller")]
public class ListControlScroller : MonoBehaviour
{
	public UIScrollList		m_ListCtrl;
	public float			m_ScrollUnit;
	public int				m_InitialChildIndex;

	private Action<GameObject, GameObject>	m_DragStartCallBack;
	private Action<GameObject>				m_FocusChangedCallBack;

	private GameObject		m_FocusedObj;
	private Vector3			m_StartPos;

	void Start()
	{
		m_StartPos = transform.localPosition;

		// 아이템을 터치하면 그 아이템으로 스크롤한다
		for(int i = 0; i < transform.childCount; ++i)
		{
			// A copy of i, so each child's delegate keeps its own index.
			int index = i;
			transform.GetChild(i).gameObject.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate { ScrollTo(index); };
		}

		ScrollTo(m_InitialChildIndex);
	}

	public void SetDragStartDelegate(Action<GameObject, GameObject> dele)
	{
		m_DragStartCallBack = dele;
	}

	public void SetFocusChangedDelegate(Action<GameObject> dele)
	{
		m_FocusChangedCallBack = dele;
	}

	// index 번째 아이템이 리스트의 기준 위치에 오도록 스크롤한다
	public void ScrollTo(int index)
	{
		if(index < 0 || index >= transform.childCount)
		{
			return;
		}

		GameObject focusObj = transform.GetChild(index).gameObject;
		if(focusObj == m_FocusedObj)
		{
			return;
		}

		if(m_FocusedObj != null && m_DragStartCallBack != null)
		{
			m_DragStartCallBack(focusObj, m_FocusedObj);
		}

		Vector3 itemPos = focusObj.transform.localPosition;
		// Offsets the list by the child's local position and keeps the start z; for example, start
		// (0,0,5) and a child at (120,-40,0) put the list at (-120,40,5).
		transform.localPosition = new Vector3(m_StartPos.x - itemPos.x, m_StartPos.y - itemPos.y, m_StartPos.z);

		m_FocusedObj = focusObj;
		if(m_FocusChangedCallBack != null)
		{
			m_FocusChangedCallBack(focusObj);
		}
	}
}

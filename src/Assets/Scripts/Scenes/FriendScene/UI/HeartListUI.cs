using UnityEngine;

[AddComponentMenu("Project/Scenes/FriendScene/UI/HeartListUI")]
public class HeartListUI : FriendListUI
{
	protected override FriendListItemUI AddItemComponent(GameObject itemObj)
	{
		return itemObj.AddComponent<HeartListItemUI>();
	}
}

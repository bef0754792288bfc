/*
 * Shows the player's collection book and lets a finished collection be used. FindGameObjects loads
 * the prefab and wires the close button. LateLoadPopup then fills one slot for each collection
 * type that has data, showing its A, B and C item counts, and hooks a use button only on complete
 * collections. That button closes the popup and then passes that collection's data to the delegate
 * from SetUseDelegate.
 */
using UnityEngine;
using System;

public class CollectionPopup : MovablePopupBase {
	/// <summary>
	/// The name comes first, then the A, B and C counts; for example, counts 2, 0 and 1 read
	/// "{name}   A 2  B 0  C 1".
	/// </summary>
	private const string ITEM_TEXT = "{0}   A {1}  B {2}  C {3}";
	
	private GameObject		m_CollectionPopup;
	
	private Action<CollectionData>	m_UseCallBack;
	
	public override void LateLoadPopup() {
		this.SetListItems();
		base.LateLoadPopup();
	}
	
	public void SetUseDelegate (Action<CollectionData> dele) {
		this.m_UseCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_CollectionPopup = this.LoadPopupPrefab("CollectionPopup");
		this.SetButtonDele(this.m_CollectionPopup, "CloseBtn", this.ClosePopup);
	}
	
	// one slot of the book per collection: Collection/{CollectionType}/Name, .../UseBtn
	private void SetListItems () {
		PlayerData pData = DM.Inst.PlayerData;
		
		for (int i = 0; i < (int) CollectionType.Max; i++) {
			CollectionType type = (CollectionType) i;
			CollectionData data = DM.Inst.GetCollectionData(type);
			// A type without data gets no text and no button, so its slot keeps the prefab's
			// state.
			if (data == null) continue;
			
			Transform itemTrans = this.m_CollectionPopup.transform.FindChild("Collection/" + type.ToString());
			int countA = pData.GetCollectionItemCount(type, CollectionItemType.A);
			int countB = pData.GetCollectionItemCount(type, CollectionItemType.B);
			int countC = pData.GetCollectionItemCount(type, CollectionItemType.C);
			
			itemTrans.FindChild("Name").GetComponent<SpriteText>().Text =
					string.Format(ITEM_TEXT, data.Name, countA, countB, countC);
			
			GameObject useBtnObj = itemTrans.FindChild("UseBtn").gameObject;
			if (pData.IsCollectionComplete(type)) {
				// data is declared inside the loop, so each button's delegate captures its own
				// collection.
				useBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate() { this.OnUseBtnClick(data); };
			} else {
				useBtnObj.SetActiveRecursively(false);
			}
		}
	}
	
	private void OnUseBtnClick (CollectionData data) {
		Action<CollectionData> callBack = this.m_UseCallBack;
		this.ClosePopup();
		
		if (callBack != null) {
			callBack(data);
		}
	}
}

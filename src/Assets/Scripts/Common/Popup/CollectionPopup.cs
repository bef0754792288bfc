using UnityEngine;
using System;

public class CollectionPopup : MovablePopupBase {
	private const string ITEM_TEXT = "{0}   A {1}  B {2}  C {3}";
	
	private GameObject		m_CollectionPopup;
	private GameObject		m_CloseBtnObj;
	
	private Action<CollectionData>	m_UseCallBack;
	
	public override void LoadPopup() {
		base.LoadPopup();
	}

	public override void LateLoadPopup() {
		this.SetListItems();
		base.LateLoadPopup();
	}
	
	public override void DestroyPopup () {
		base.DestroyPopup();
	}
	
	public void SetUseDelegate (Action<CollectionData> dele) {
		this.m_UseCallBack = dele;
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_CollectionPopup = Instantiate(
				Resources.Load("Prefabs/Popup/CollectionPopup")) as GameObject;
		this.m_CollectionPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_CollectionPopup.transform.localPosition = Vector3.zero;
		
		this.m_CloseBtnObj = this.m_CollectionPopup.transform.FindChild("CloseBtn").gameObject;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
	}
	
	// one slot of the book per collection: Collection/{CollectionType}/Name, .../UseBtn
	private void SetListItems () {
		PlayerData pData = DM.Inst.PlayerData;
		
		for (int i = 0; i < (int) CollectionType.Max; i++) {
			CollectionType type = (CollectionType) i;
			CollectionData data = DM.Inst.GetCollectionData(type);
			if (data == null) continue;
			
			Transform itemTrans = this.m_CollectionPopup.transform.FindChild("Collection/" + type.ToString());
			int countA = pData.GetCollectionItemCount(type, CollectionItemType.A);
			int countB = pData.GetCollectionItemCount(type, CollectionItemType.B);
			int countC = pData.GetCollectionItemCount(type, CollectionItemType.C);
			
			itemTrans.FindChild("Name").GetComponent<SpriteText>().Text =
					string.Format(ITEM_TEXT, data.Name, countA, countB, countC);
			
			GameObject useBtnObj = itemTrans.FindChild("UseBtn").gameObject;
			if (countA > 0 && countB > 0 && countC > 0) {
				useBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = delegate() { this.OnUseBtnClick(data); };
			} else {
				useBtnObj.SetActiveRecursively(false);
			}
		}
	}
	
	private void OnUseBtnClick (CollectionData data) {
		Action<CollectionData> callBack = this.m_UseCallBack;
		GL.Inst.PopupMgr.DestroyPopup(this);
		
		if (callBack != null) {
			callBack(data);
		}
	}
	
	private void OnCloseBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}

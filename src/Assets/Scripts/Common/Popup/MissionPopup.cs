using UnityEngine;
using System;

public class MissionPopup : MovablePopupBase {
	private const string MISSION_TEXT = "Grade {0} : {1}";
	
	public string[]			m_MissionStr;
	
	private GameObject		m_MissionPopup;
	private GameObject		m_CloseBtnObj;
	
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
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_MissionPopup = Instantiate(
				Resources.Load("Prefabs/Popup/MissionPopup")) as GameObject;
		this.m_MissionPopup.transform.parent = this.m_AnimBtnObj.transform;
		this.m_MissionPopup.transform.localPosition = Vector3.zero;
		
		this.m_CloseBtnObj = this.m_MissionPopup.transform.FindChild("CloseBtn").gameObject;
		this.m_CloseBtnObj.AddComponent<SimpleButtonDele>().m_OnButtonClick = this.OnCloseBtnClick;
	}
	
	// one line per mission: Mission/Mission{00}/Text (progress count of the current grade)
	private void SetListItems () {
		if (this.m_MissionStr == null) return;
		
		foreach (MissionData mission in DM.Inst.PlayerData.Missions) {
			if (mission.m_ID < 0 || mission.m_ID >= this.m_MissionStr.Length) continue;
			
			string missionText = string.Format(this.m_MissionStr[mission.m_ID], mission.m_Score);
			this.m_MissionPopup.transform.FindChild(string.Format("Mission/Mission{0:00}/Text", mission.m_ID))
					.GetComponent<SpriteText>().Text = string.Format(MISSION_TEXT, mission.m_Grade + 1, missionText);
		}
	}
	
	private void OnCloseBtnClick () {
		GL.Inst.PopupMgr.DestroyPopup(this);
	}
}

/*
 * Lists each of the player's missions with its grade and progress, using the inspector-set
 * m_MissionStr array as text templates indexed by mission id.
 */
using UnityEngine;
using System;

public class MissionPopup : MovablePopupBase {
	private const string MISSION_TEXT = "Grade {0} : {1}";
	
	public string[]			m_MissionStr;
	
	private GameObject		m_MissionPopup;
	
	public override void LateLoadPopup() {
		this.SetListItems();
		base.LateLoadPopup();
	}
	
	protected override void FindGameObjects () {
		base.FindGameObjects();
		
		this.m_MissionPopup = this.LoadPopupPrefab("MissionPopup");
		this.SetButtonDele(this.m_MissionPopup, "CloseBtn", this.ClosePopup);
	}
	
	// one line per mission: Mission/Mission{00}/Text (progress count of the current grade)
	private void SetListItems () {
		if (this.m_MissionStr == null) return;
		
		foreach (MissionData mission in DM.Inst.PlayerData.Missions) {
			if (mission.m_ID < 0 || mission.m_ID >= this.m_MissionStr.Length) continue;
			
			// Example: id 3, grade 0, template "Remove {0}", score 12 gives "Grade 1 : Remove 12"
			// in Mission/Mission03/Text; grades are shown one-based.
			string missionText = string.Format(this.m_MissionStr[mission.m_ID], mission.m_Score);
			this.m_MissionPopup.transform.FindChild(string.Format("Mission/Mission{0:00}/Text", mission.m_ID))
					.GetComponent<SpriteText>().Text = string.Format(MISSION_TEXT, mission.m_Grade + 1, missionText);
		}
	}
}

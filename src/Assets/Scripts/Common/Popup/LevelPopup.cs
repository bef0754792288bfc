/*
 * Choice popup for the level event: its message names the player's current level and the event's
 * reward type and count, or is null when no level event data exists.
 */
using UnityEngine;
using System;

public class LevelPopup : ChoicePopupBase {
	private const string LEVEL_TEXT = "Level {0} reached!\nTake your gift: {1} x {2}";
	
	public void SetLevelDelegate (Action<ChoiceType> dele) {
		this.SetChoiceDelegate(dele);
	}
	
	protected override string GetMessageText () {
		EventData levelData = DM.Inst.GetEventData(ChocoEventType.Level);
		return (levelData == null) ? null :
				string.Format(LEVEL_TEXT, DM.Inst.PlayerData.Level, levelData.RewardType, levelData.N2Value);
	}
}

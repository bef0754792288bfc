/*
 * Choice popup for the open event: its message shows the event's reward type and count, or is null
 * when no open event data exists; SetOpenDelegate only forwards to SetChoiceDelegate.
 */
using UnityEngine;
using System;

public class OpenPopup : ChoicePopupBase {
	private const string OPEN_TEXT = "Open event!\nThanks for playing Choco Dozer.\nTake your gift: {0} x {1}";
	
	public void SetOpenDelegate (Action<ChoiceType> dele) {
		this.SetChoiceDelegate(dele);
	}
	
	protected override string GetMessageText () {
		EventData openData = DM.Inst.GetEventData(ChocoEventType.Open);
		return (openData == null) ? null : string.Format(OPEN_TEXT, openData.RewardType, openData.N2Value);
	}
}

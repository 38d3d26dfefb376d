using UnityEngine;

public class PopUpZone : GaugeZone {
	[SerializeField]
	private PopUpReward _popup;

	protected override bool CheckZoneCondition(){
		// Passes only if the stored popup condition matches this popup's Condition. When no value
		// is stored, DAILY is used.
		if(PlayerPrefs.GetInt(PopUpReward.POPUP_CONDITION, (int)PopUpReward.PopUpCondition.DAILY) != (int)_popup.Condition){
			return false;
		}
		return true;
	}

	// The gauge fills while the player stands in the zone, then shows the pop-up once per visit.
	protected override void PerformGaugeAction(){
		_popup.Show();
	}
}

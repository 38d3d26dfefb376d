using UnityEngine;

public class PopUpZone : Zone {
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

	protected override void ProcessZone(){
		_popup.Show();
	}
}

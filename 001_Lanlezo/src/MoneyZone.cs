using UnityEngine;
using DG.Tweening;

public class MoneyZone : Zone {
	[SerializeField]
	private MoneyStack _moneyStack;
	private bool _moneyTaken;

	//
	// overides function
	//
	protected override bool CheckZoneCondition(){
		return _isPlayerHere;
	}

	protected override void ProcessZone(){
		// The take starts once per visit; leaving the zone allows the next one.
		if(!_moneyTaken){
			_moneyTaken = true;
			_moneyStack.PlayerTakesMoney();
		}
	}

	protected override void PlayerLeavesZone(){
		_moneyTaken = false;
	}

	/// <summary>
	/// Skips the once-per-visit flag.
	/// </summary>
	public void ProcessZoneTestOnly() {
		_moneyStack.PlayerTakesMoney();
	}
}

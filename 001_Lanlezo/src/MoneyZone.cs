using UnityEngine;
using DG.Tweening;

public class MoneyZone : Zone {
	[SerializeField]
	private MoneyStack _moneyStack;
	private bool _moneyTaken;

	//
	// overides function
	//
	protected override void ProcessZone(){
		// _moneyTaken is never cleared, so each zone triggers the take only once.
		if(!_moneyTaken){
			_moneyTaken = true;
			_moneyStack.PlayerTakesMoney();
		}
	}

	/// <summary>
	/// Skips the once-only flag.
	/// </summary>
	public void ProcessZoneTestOnly() {
		_moneyStack.PlayerTakesMoney();
	}
}

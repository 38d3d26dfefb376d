using DG.Tweening;
using UnityEngine;
using Obvious.Soap;
using UnityEngine.UI;
using TMPro;

public class MoneyStackBegin : MoneyStack {
	[SerializeField]
	private GameObject _firstUnlock;
	[SerializeField]
	private Transform _firstObjectUnlockZone;

	// 
	// override methods
	//
	protected override void Start(){
		// This stack makes its own money, so it begins at once instead of waiting for money to arrive.
		BeginStackAction();
	}

	private void ProduceMoneyBegin(int billAmount){
		// The stack is its own producer, so the bills spawn on the stack itself.
		ProduceMoney(billAmount, transform);
	}

	protected override void BeginStackAction() {
		// Reset timer
		_sitTimer = 0;

		// Begin Move money
		float totalWealth = GameStatus.Instance.WealthStat.ValueTotal;
		// E.g. wealth 4 at rate 2 gives 4 * 2 * 25 = 200, which becomes two bills (200 to 80 to
		// 0).
		totalWealth *= GameStatus.Instance.GlobalMoneyRate * 25f; // After checking with design, 25 secs is the standard I/O for a patient to buy the first bed.
		int billAmount = Mathf.FloorToInt(totalWealth);

		// STACK RUNS HERE ONLY TO PRODUCE MONEY
		ProduceMoneyBegin(billAmount);
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Obvious.Soap;

/// <summary>
/// Queues amounts from producers and sends flying bills to this stack, one bill per 120 of an
/// amount.
/// </summary>
public class MoneyStack : Stack {
	private bool _moneyMovingToStack;
	private List<int> _moneyStackQueue;
	private int _billToStack;
	private int _billLeft;
	private bool _playMoneySFX;
	protected int _moneyAtStart;
	protected int _moneyAmount;
	protected const int MAX_BILL = 120;
	protected float _trueMoneyPerBill;
	protected string _nameKey;

	//
	// override methods
	//
	protected override void Awake(){
		_moneyStackQueue = new List<int>();

		SetDefaultTimerLocation();
	}

	protected virtual void Start(){
		_timerPosition = new Vector3(0, 1.8f, -1.5f);
		_timerRotation = new Quaternion(0, 180, 0, 0);
		// Decided once at Start: the sound plays only if money is already moving and the amount is
		// 10 or less.
		if(_moneyMovingToStack && _moneyAmount <= 10){
			_playMoneySFX = true;
		}else{
			_playMoneySFX = false;
		}

		if(!BE_ConfigHandler.Instance.IsTestDevice){ // Should skip this to save time.
			StartCoroutine(DelayStart());
		}else{
			// On a test device the stack starts at once only if money is positive and the sequence
			// is finished. Otherwise nothing starts it here.
			if(_moneyAmount > 0 && Register.InvokeIsSequenceFinish())
				BeginStackAction();
		}
	}

	private IEnumerator DelayStart(){
		while(_moneyAmount <= 0)
			yield return null; // Wait until money amount is more than 0

		BeginStackAction();
	}

	protected override void AddToStack(GameObject obj){
		if(_stackCount < MaxCapacity){
			FillEmptyStackVisual();

			// Final
			_trueMoneyPerBill = _moneyPerBill / (GameStatus.Instance.GlobalMoneyRate * 2); // Divided by 2 because the offline property gone too fast.
			_moneyAmount += _moneyPerBill;
			_stash += _moneyPerBill;
			_stashText.text = _stash.TreatDecimal();
		}else{
			Debug.LogError("Error : Money Amount Exceed Stack Capacity.");
		}
	}

	public void ProduceMoney(int billAmount, Transform producer){
		if(producer == null)
			return;

		// Add new money into queue
		_moneyStackQueue.Insert(0, billAmount);

		// Execute only if there's no money producing.
		if(!_moneyMovingToStack){
			// Set before the coroutine starts so that repeat calls only queue.
			_moneyMovingToStack = true;
			StartCoroutine(MoveToStack(producer, 0.5f));
			if(_playMoneySFX)
				AudioManager.Instance.PlayMoneySFX(SFX.MONEY_FLY);
		}
	}

	private IEnumerator MoveToStack(Transform producer, float duration){
		_moneyMovingToStack = true;

		// Reset timer
		_sitTimer = 0;

		// Prep before travel
		_billToStack = _moneyStackQueue[0];
		_moneyStackQueue.RemoveAt(0);
		_billLeft = _billToStack;

		// Fill first value
		if(_billLeft >= MAX_BILL){
			_billLeft -= MAX_BILL;
		}else{
			_billLeft = 0;
		}

		// Spawn money
		var newMoneyBill = PoolManager.Instance.GetObject(PoolID.Money);
		newMoneyBill.transform.position = producer.transform.position;
		MoveBillToStack(newMoneyBill);

		// Travel to stack
		while(_billLeft > 0){
			// Spawn Money
			newMoneyBill = PoolManager.Instance.GetObject(PoolID.Money);
			newMoneyBill.transform.position = producer.position;
			MoveBillToStack(newMoneyBill);

			// Travel to stack
			if(_billLeft >= MAX_BILL){
				_billLeft -= MAX_BILL;
			}else{
				_billLeft = 0;
			}

			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(duration);

		// Finish 
		_moneyMovingToStack = false;

		// If more money in queue, movetostack again.
		if(_moneyStackQueue.Count > 0){
			// Queued amounts spawn at this producer. Each chained batch waits a tenth as long as
			// the one before: 0.5, then 0.05, then 0.005.
			StartCoroutine(MoveToStack(producer, duration * 0.1f));
		}
	}

	/// <summary>
	/// The bill jumps onto this stack, is counted there and goes back to its pool.
	/// </summary>
	private void MoveBillToStack(GameObject bill){
		bill.transform.DOJump(transform.position, 1f, 1, 0.3f).OnComplete(() => {
			AddToStack(bill);
			PoolManager.Instance.ReturnObject(bill);
		});
	}

	public void PlayerTakesMoney(){
		StartCoroutine(MoveToPlayerRecursive(0.5f));
	}

	/// <summary>
	/// Each 0.1 s one bill goes from the stack to the player. The chain stops once _moneyAmount is 0
	/// or money is moving to the stack.
	/// </summary>
	private IEnumerator MoveToPlayerRecursive(float duration){
		yield return new WaitForSeconds(duration);

		if(_moneyAmount > 0){
			if(!_moneyMovingToStack){
				_moneyAmount -= _moneyPerBill;
				_stash -= _moneyPerBill;
				_stackCount--;
				_stashText.text = _stash.TreatDecimal();
				PlayerManager.Instance.IncreaseMoney(_moneyPerBill);
				StartCoroutine(MoveToPlayerRecursive(0.1f));
			}
		}
	}

	/// <summary>
	/// Subclasses put their start logic here. The base only resets _sitTimer.
	/// </summary>
	protected virtual void BeginStackAction(){
		// Reset timer
		_sitTimer = 0;

		// Override at site
	}
}

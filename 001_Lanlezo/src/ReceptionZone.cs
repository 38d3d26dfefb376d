/*
 * Runs a reception check-in gauge on top of GaugeZone: the zone condition holds only while the
 * reception AI nurse value is nonzero, and the gauge advances only while the desk reports an
 * arrived patient. A full gauge plays the check-in sound, counts the patient and asks the desk for
 * a random patient. Start records first-time state in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

public class ReceptionZone : GaugeZone {
	[SerializeField]
	private ReceptionDesk _receptionDesk;
	private bool _canvasScaled;
	
	private bool _receptionAIUnlocked;
	[SerializeField]
	private Canvas _noMoreBedCanvas;
	private bool _isFirstTime;
	private bool _bedUnlockOnboarding;
	private int _patientsCheckedIn;
	private const string KEY_FIRSTTIME = "ReceptionFirstTime";
	[SerializeField]
	private float _movementTimerMax;
	private float _movementTimer;
	public int PatientsCheckedIn => _patientsCheckedIn;
	
	//
	// Subscription and base class implementation
	//
	[SerializeField]
	private UnlockCameraDirect _bed2;
	private void Start(){
		// A first visit needs the key absent and no reception component unlocked; the key is
		// written at once.
		if(!PlayerPrefs.HasKey(KEY_FIRSTTIME) && GameStatus.Instance.UnlockComponentGuideFT.UnlockedCountCategory(TagCategory.Reception) == 0){
			PlayerPrefs.SetInt(KEY_FIRSTTIME, 1);

			// Check data inside gamestatus is enough. (e.g: Nurse is more than needed.)
			GameStatus.Instance.UnlockComponentGuideFT.TryUnlockComponent("Reception", _receptionDesk);
			_isFirstTime = true;
		}

		// The key is set to 1 above, so this catches only a stored value other than 1.
		if(PlayerPrefs.GetInt(KEY_FIRSTTIME, 0) != 1){
			_isFirstTime = true;
		}

		if(_isFirstTime){ // Block player until tutorial finish.
			_movementTimer = _movementTimerMax;
		}
	}

	protected override void Update(){
		base.Update();
	}

	public void UnlockReceptionAI() {

	}
	
	protected override bool CheckZoneCondition(){
		if(GameStatus.Instance.ReceptionAINurseSoap.Value == 0){
			return false;
		}else{
			return true;
		}
	}

	protected override void PlayerLeavesZone(){
	}

	/// <summary>
	/// Returning false while the player is here makes GaugeZone reset the gauge.
	/// </summary>
	protected override bool CanProcessGauge(){
		if(!_receptionDesk.PatientArrived){			
			return false;
		}			
		else
			return true;
	}

	protected override void PerformGaugeAction(){
		AudioManager.Instance.PlayMoneySFX(SFX.MONEY_CHECK_IN);
		if(GameManager.Instance.HospitalType == HospitalType.ASIA && _patientsCheckedIn <= 0){
			if(_bed2 == null)
				_bed2 = ComponentHolder.Instance.GetComponent<UnlockHolder>().GetComponent(1).GetComponent<UnlockCameraDirect>();
		}

		_patientsCheckedIn++;
		_receptionDesk.InvokeRandomPatient(()=>
		{
		});
	}

	private IEnumerator ScaleCanvas(float target){
		yield return new WaitUntil(()=>Register.InvokeIsSequenceFinish());

		// Only a target of exactly 1.05 shrinks to 0.9; any other target restores 0.65 if scaled.
		if(target == 1.05f && !_canvasScaled){
			_zoneCanvas.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			_canvasScaled = true;
		}else if(_canvasScaled){
			_zoneCanvas.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
			_canvasScaled = false;
		}
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for zones with a fill gauge. The gauge shows while the player stands in the zone and
/// CanProcessGauge passes, and PerformGaugeAction is the subclass's payoff.
/// </summary>
public abstract class GaugeZone : Zone {
	[SerializeField]
	protected Canvas _zoneCanvas;
	protected bool _isActive;
	[SerializeField]
	protected Canvas _gaugeCanvas;
	[SerializeField]
	internal Image _gauge;
	protected float _gaugeTimer;
	[SerializeField]
	protected float GAUGE_MAX_TIME;
	protected float _gaugeTimerMultiplier = 1f;

	protected abstract void PerformGaugeAction();
	
	protected bool _isGaugeFilled;

	protected override bool CheckZoneCondition(){
		return true;
	}

	protected override void ProcessZone(){
		if(_isPlayerHere && CanProcessGauge()){
			if(!_gaugeCanvas.gameObject.activeSelf){
				EnableGauge();
			}
			ProcessGauge();
		}else{
			if(_gaugeCanvas.gameObject.activeSelf){ // If not disable gauge.
				DisableGauge();
			}
			// The player is still inside but the gauge is blocked, so it drops back to zero and a
			// later fill starts over.
			if(_isPlayerHere && !CanProcessGauge())
				ResetGauge();
		}
	}

	// Please override this method. (MUST ADD : base.ProcessGauge() in override function)
	// The gauge fills over GAUGE_MAX_TIME times the multiplier; when full the action runs, once.
	protected virtual void ProcessGauge(){
		if(_isGaugeFilled)
			return;
		_gaugeTimer += Time.deltaTime;
		_gauge.fillAmount = _gaugeTimer / (GAUGE_MAX_TIME * _gaugeTimerMultiplier);
		if(_gauge.fillAmount >= 1){
			_isGaugeFilled = true;
			PerformGaugeAction();
		}
	}

	/// <summary>
	/// The player walked out: the gauge starts over on the next visit.
	/// </summary>
	public void PlayerLeft(){
		ResetGauge();
	}

	// Override this too when use processgauge. In case.
	protected virtual bool CanProcessGauge(){
		return true;
	}

	public override void EnableZone(){
		// Do not use this function.
	}

	public void EnableZone(bool isGaugeActive){ // To control gamestatus
		if(!_isActive){
			_isActive = true;
			_zoneCanvas.gameObject.SetActive(true);
			if(isGaugeActive){
				EnableGauge(); // To ensure the gauge work if needed.
			}
		}else{
			// Re-enabling an active zone restarts it. The gauge progress is kept only if the gauge
			// was visible.
			float timer = 0;
			if(_gaugeCanvas.gameObject.activeSelf){
				timer = _gaugeTimer;
			}
			DisableZone();
			EnableZone(isGaugeActive);
			// EnableGauge inside the recursive call zeroes the timer, so the restore must come
			// after it.
			_gaugeTimer = timer;
		}
	}

	public override void DisableZone(){
		if(_isActive){
			_isActive = false;
			DisableGauge(); // Always put this function first.
			_zoneCanvas.gameObject.SetActive(false);
		}
	}

	protected virtual void ResetGauge(){
		if(_gaugeCanvas.gameObject.activeSelf)
			_gaugeCanvas.gameObject.SetActive(false);
		_gaugeTimer = 0;
		_isGaugeFilled = false;
		if(_gauge.fillAmount != 0)
			_gauge.fillAmount = 0;
	}

	public virtual void EnableGauge() {
		ResetGauge();
		_gaugeCanvas.gameObject.SetActive(true);
	}
	
	public virtual void DisableGauge() {
		_gaugeCanvas.gameObject.SetActive(false);
	}
}

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for zones with a fill gauge. The gauge shows while the player stands in the zone and
/// CanProcessGauge passes, and PerformGaugeAction is the subclass's payoff.
/// </summary>
public abstract class GaugeZone : Zone {
	[SerializeField]
	protected Canvas _gaugeCanvas;
	[SerializeField]
	private Image _gauge;
	protected float _gaugeTimer;
	[SerializeField]
	protected float GAUGE_MAX_TIME;
	protected float _gaugeTimerMultiplier;

	protected abstract void PerformGaugeAction();
	
	protected bool _isGaugeFilled;

	protected override bool CheckZoneCondition(){
		return true;
	}

	protected override void ProcessZone(){
		if(_playerIsInZone && CanProcessGauge()){
			if(!_gaugeCanvas.gameObject.activeSelf){
				UnityAction(EnableGauge);
			}
			ProcessGauge();
		}else{
			if(_gaugeCanvas.gameObject.activeSelf){ // If not disable gauge.
				UnityAction(DisableGauge);
			}
			// The player is still inside but the gauge is blocked, so it drops back to zero and a
			// later fill starts over.
			if(_playerIsInZone && !CanProcessGauge())
				ResetGauge();
		}
	}

	// Please override this method. (MUST ADD : base.ProcessGauge() in override function)
	protected virtual void ProcessGauge(){
		// Call in your zone.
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

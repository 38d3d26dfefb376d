/*
 * Runs a treatment bed's zone. Each frame it reads who is here, fills the gauge, and runs
 * PlayerLeavesZone once when the zone condition turns false. The gauge fills while a patient's
 * canvas is up (SetCurrentPatient) and the player stands here, or, in preview, with the canvas
 * alone. Its rate comes from the nurse at the bed if there is one, otherwise from the player's
 * upgrades. While it fills, the player is held on the bed. When it is full, FinishTreatment sends
 * the patient off and frees the player.
 */
using System.Collections;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class BedZone : GaugeZone
{
    /// <summary>
    /// This is true after any nonzero ScaleCanvas target and false after ScaleCanvas(0) or
    /// DisableZone. The gauge fills only while it is true.
    /// </summary>
    protected bool _canvasScaled;
    [SerializeField] protected Bed _bed;
    [SerializeField] private ParticleSystem _healStreamVFX;
    [SerializeField] private Animator _gaugeAnimator;
    /// <summary>
    /// Last read from the nurse at the bed, and used only while that nurse is present.
    /// </summary>
    protected float _gaugeAIMultiplier;
    protected bool _isERBedZone;

    [SerializeField] private UnityEngine.Events.UnityEvent OnFirstProcess;
    /// <summary>
    /// Makes OnFirstProcess fire once per zone instance.
    /// </summary>
    private bool _firstProcessed = false;

    [SerializeField] protected GaugeControl _gaugeControl;
    [SerializeField] protected UnityEngine.UI.Image _gaugeFill;
    [SerializeField] protected PlayerControl _player;
    protected NurseAIControl _character;
    protected Animator _animator => _player.GetAnimator();
    /// <summary>
    /// Looked up on each access.
    /// </summary>
    protected Collider _collider => _zoneCollider.GetComponent<Collider>();

    /// <summary>
    /// Who is in the zone: the player, seen by its collider, and the nurse at this bed, whose
    /// treatment speed then sets the gauge's rate.
    /// </summary>
    private void CheckAIEnterZone()
    {
        _isPlayerHere = _zoneCollider.IsPlayerHere;
        _character = _bed.IsNurseAIHere ? _bed.CurrentNurse : null;
        if (_character != null)
            _gaugeAIMultiplier = _character.TreatmentSpeedMultiplier;
    }

    private void OnPlayerInZone()
    {
        PlayerManager.Instance.IsInBedZone = true;
    }

    public void BedInit(Bed bed)
    {
        _bed = bed;
    }

    /// <summary>
    /// A patient lies on the bed: the zone's canvas is up and the gauge can fill.
    /// </summary>
    public void SetCurrentPatient(PatientControl patient)
    {
        // With a target of 1 the scaling loop doesn't run, so _canvasScaled becomes true at once.
        StartCoroutine(ScaleCanvas(1f));
    }

    /// <summary>
    /// The patient has paid: the gauge starts over for the next one, and a player still held here
    /// (the nurse finished first) may walk again.
    /// </summary>
    public void PayMoneyInZone()
    {
        _gaugeControl.GaugeValue = 0;
        _gaugeAnimator.SetBool(Constants.DoneBedRepairAnim, false);
        if (_isPlayerHere)
        {
            _animator.SetBool(Constants.InBedAnim, false);
            _player.SetMoving(true);
        }
    }

    protected override void Update()
    {
        if (_isPlayerHere && _canvasScaled && !CanvasPreview.Instance.IsPreview)
        {
            OnPlayerInZone();
        }

        CheckAIEnterZone();
        ProcessGauge();
        // The gauge is filled above, not through Zone's Update, so the player leaving is seen here.
        if (CheckZoneCondition()) _playerActivateZone = true;
        else if (_playerActivateZone)
        {
            _playerActivateZone = false;
            PlayerLeavesZone();
        }
    }

    protected override bool CheckZoneCondition()
    {
        // In preview mode the player need not be here; the canvas being up is enough.
        return CanvasPreview.Instance.IsPreview ? _canvasScaled : _isPlayerHere && _canvasScaled;
    }

    protected override void ProcessGauge()
    {
        // A nurse only sets the rate. The zone condition still applies, so the player (or preview
        // mode) is needed either way.
        if (_character != null)
        {
            if (CheckZoneCondition())
            {
                if (CanProcessGauge())
                {
                    PerformGaugeAction();
                    _gaugeControl.EnableGauge(null, false);
                    // Example: a speed of 10 and a nurse multiplier of 1.5 add 15 per second, so a
                    // max of 100 fills in about 6.7 s.
                    _gaugeControl.GaugeValue += _gaugeControl.GaugeIncreaseSpeed * Time.deltaTime * _gaugeAIMultiplier;
                    _gaugeFill.fillAmount = _gaugeControl.GaugeValue / _gaugeControl.GaugeMaxValue;

                    if (_gaugeControl.GaugeValue >= _gaugeControl.GaugeMaxValue)
                    {
                        FinishTreatment();
                    }
                }
            }
            else
            {
                // Only the VFX stops (ResetGauge). The value is kept, so progress resumes where it
                // was.
                if (_gaugeControl.GaugeValue < _gaugeControl.GaugeMaxValue)
                {
                    ResetGauge();
                }
            }
        }
        else if (CheckZoneCondition())
        {
            if (CanProcessGauge())
            {
                PerformGaugeAction();
                _gaugeControl.EnableGauge(null, false);
                // The player's bought treatment speed (upgrade screen, plus the upgrade tree's bonus).
                _gaugeControl.GaugeValue += _gaugeControl.GaugeIncreaseSpeed * Time.deltaTime
                    * (UpgradeManager.Instance.TreatmentSpeedMultiplier + UpgradeTreeManager.Instance.TreatmentSpeedMultiplier);
                _gaugeFill.fillAmount = _gaugeControl.GaugeValue / _gaugeControl.GaugeMaxValue;

                if (_gaugeControl.GaugeValue >= _gaugeControl.GaugeMaxValue)
                {
                    FinishTreatment();
                }
            }
        }
        else
        {
            // A full gauge is left alone.
            if (_gaugeControl.GaugeValue < _gaugeControl.GaugeMaxValue) ResetGauge();
        }
    }

    protected override void PlayerLeavesZone()
    {
        _animator.SetBool(Constants.InBedAnim, false);
        _animator.SetBool(Constants.SittingBedAnim, false);
        _player.SetMoving(true);
        _player.localScale = GameEventConfig.DefaultPlayerScale;
        _animator.transform.localRotation = GameEventConfig.DefaultPlayerRotation;
        _gaugeControl.DisableGauge();
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);

        StartCoroutine(ScaleCanvas(0.3f));
    }

    protected override bool CanProcessGauge()
    {
        return _bed.CanRepair();
    }

    protected override void PerformGaugeAction()
    {
        // The stream starts only if it is stopped and the bed isn't already marked done.
        if (_healStreamVFX.isStopped && _gaugeAnimator.GetBool(Constants.DoneBedRepairAnim) == false)
        {
            _healStreamVFX.Play();
        }

        // The InBed flag makes this run once per session rather than every frame. It puts the
        // player on the bed's x and z at the player's own height, facing the zone's rotation.
        if (!_player.GetAnimator().GetBool(Constants.InBedAnim))
        {
            var rotation = transform.eulerAngles;
            _player.GetAnimator().transform.position = new Vector3(_bed.transform.position.x,
                _player.GetAnimator().transform.position.y, _bed.transform.position.z);
            _player.GetAnimator().transform.rotation =
                Quaternion.Euler(rotation);
            _player.SetMoving(false);
            _player.GetAnimator().SetBool(Constants.InBedAnim, true);
            _player.localScale = GameEventConfig.BedProcessScale;
        }
    }

    protected override void ResetGauge()
    {
        _healStreamVFX.Stop();
    }

    protected IEnumerator ScaleCanvas(float target)
    {
        // The scale steps by 0.05 every 0.02 s. For example, ScaleCanvas(0.3f) goes from 1 down to
        // about 0.3 in about 14 steps.
        float direction = target != 0 ? -1 : 1;
        float t = target != 0 ? 1 : 0;
        while (direction > 0 ? t < 1 : t > target)
        {
            t += direction * 0.05f;
            _zoneCanvas.transform.localScale = Vector3.one * t;
            yield return new WaitForSeconds(0.02f);
        }

        _canvasScaled = target != 0;
    }

    /// <summary>
    /// The patient is treated: it gets up, pays and leaves (PatientControl.FinishGetOnBed).
    /// </summary>
    protected virtual void FinishTreatment()
    {
        // The patient is marked treated before FinishGetOnBed.
        _bed.CurrentPatient.PatientIllness.IsTreated = true;
        _bed.CurrentPatient.FinishGetOnBed();
        _gaugeControl.DisableGauge();
        _gaugeFill.DOFillAmount(0, Constants.ResetGaugeDuration);
        _gaugeAnimator.SetBool(Constants.DoneBedRepairAnim, true);
        if (_isERBedZone == true)
        {
            _gaugeAnimator.SetBool(Constants.IsERBed, true);
        }
        
        _animator.SetBool(Constants.InBedAnim, false);
        _animator.SetBool(Constants.SittingBedAnim, false);
        _player.SetMoving(true);
        _player.localScale = GameEventConfig.DefaultPlayerScale;
        _animator.transform.localRotation = GameEventConfig.DefaultPlayerRotation;

        StartCoroutine(ScaleCanvas(0));
        
        // Later treatments skip the event.
        if (_firstProcessed == false)
        {
            OnFirstProcess?.Invoke();
            _firstProcessed = true;
        }
    }

    public override void DisableZone()
    {
        _collider.enabled = false;
        // Clearing _canvasScaled keeps CheckZoneCondition false, so the gauge stops filling.
        _canvasScaled = false;
        _gaugeFill.fillAmount = 0;
        _gaugeControl.DisableGauge();
        _zoneCanvas.enabled = false;
    }
    
    public void ForcePerformGaugeAction()
    {
        // Only the animator flag is set; the gauge value isn't touched.
        _gaugeAnimator.SetBool(Constants.ForceBedProcessing, true);
    }
}

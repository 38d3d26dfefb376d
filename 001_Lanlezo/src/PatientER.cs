/*
 * Drives an emergency-room patient from arrival to either recovery or death. GetOnERBed puts the
 * patient on the bed, and through FinishRollToBed and StayOnBed it starts the lying phase. That
 * phase registers the patient with ExitPatientTracker and makes Update run ProcessDeathTimer
 * instead of the base update. After sixty untreated seconds EnableCritical borrows the bed's
 * DeathTimer; when that fires, PatientDie and FinishDying bag the body, show the cross and call
 * the corpse cleaner. TurnToHealed ends the lying phase, clears any critical state and swaps in
 * the treated mesh. The bed must be a BedER before the patient turns critical or dies.
 */
using System;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

public class PatientER : PatientControl
{
	[SerializeField]
	protected GameObject _meshERTreated;

	protected bool _isFirstCamPatient;

	private GameObject _firstCamArrow;

	protected bool _isFirstERPatient;

	[SerializeField]
	private Renderer[] _renderersOutline;

	[SerializeField]
	private Material[] _normalMaterial;

	[SerializeField]
	private Material[] _normalMaterialOutlined;

	[SerializeField]
	protected Renderer _rendererHeal;

	[SerializeField]
	private Renderer _rendererDead;

	[SerializeField]
	private Material _deadMaterial;

	protected bool _alreadyChanged;

	/// <summary>
	/// Seconds, because ProcessDeathTimer adds Time.deltaTime to the lying timer each frame.
	/// </summary>
	private const float MAX_LYING_TIME = 60f;

	private float _lyingTimer;

	protected bool _startLying;

	/// <summary>
	/// Not owned by the patient: it is the bed's DeathTimer, assigned only in EnableCritical, so it
	/// is unset or stale whenever the patient is not critical.
	/// </summary>
	protected DeathTimer _deathTimer;

	/// <summary>
	/// In this class it only freezes the lying timer; the timer keeps its value and resumes
	/// counting when unpaused.
	/// </summary>
	[NonSerialized]
	public bool IsDeathTimerPaused;

	protected bool _isCritical;

	private Action _nurseReturnCallback;

	[SerializeField]
	private GameObject _soul;

	private bool _firstDeath;

	[SerializeField]
	private ParticleSystem _bloodSplatVFX;

	[SerializeField]
	private GameObject _bodyBagMesh;

	[SerializeField]
	private bool _doEnableNavMesh;

	private GameObject _crossIcon;

	private GameObject _cleanIcon;

	public bool AlreadyChanged => _alreadyChanged;
	public DeathTimer DeathTimer => _deathTimer;
	public bool IsCritical => _isCritical;
	public float LyingTime => _lyingTimer;
	public float MaxLyingTime => MAX_LYING_TIME;

	/// <summary>
	/// The ambulance nurse is on her way: the patient waits at the ambulance door.
	/// </summary>
	public void NotifyAboutAmbulance()
	{
		gameObject.SetActive(true);
		_anim.SetBool("IsWalking", false);
	}

	public void SetCrossIcon(GameObject crossIcon)
	{
		_crossIcon = crossIcon;
	}

	public void SetCleanIcon(GameObject cleanIcon)
	{
		_cleanIcon = cleanIcon;
	}

	public override void InitPatient(Illness illness)
	{
		base.InitPatient(illness);
		_alreadyChanged = false;
		_startLying = false;
		_lyingTimer = 0;
		_isCritical = false;
		IsDeathTimerPaused = false;
		_soul.SetActive(false);
	}

	protected override void ActivateNavMeshAgent()
	{
		if (_doEnableNavMesh) base.ActivateNavMeshAgent();
	}

	protected override void Update()
	{
		// While lying, the base Update is skipped entirely.
		if (_startLying) ProcessDeathTimer();
		else base.Update();
	}

	void ProcessDeathTimer()
	{
		// Left untreated for MAX_LYING_TIME on the bed, the patient turns critical.
		if (IsDeathTimerPaused || _isCritical || _illness.IsTreated) return;
		// At 60 frames per second deltaTime is about 0.0167, so roughly 3600 unpaused frames reach
		// the limit.
		_lyingTimer += Time.deltaTime;
		// Once critical, the guard above returns early, so EnableCritical runs only once per lying
		// phase.
		if (_lyingTimer >= MAX_LYING_TIME) EnableCritical();
	}

	public virtual void StayOnBed()
	{
		_startLying = true;
		_lyingTimer = 0;
		// Removed again in PatientDie and TurnToHealed, the two ways the lying phase ends.
		ExitPatientTracker.Instance.PatientList.Add(this);
		_anim.SetBool("IsLiedDown", true);
	}

	protected virtual void EnableCritical()
	{
		_isCritical = true;
		// The cast throws if the current bed is not a BedER.
		_deathTimer = ((BedER)_bed).DeadTimer;
		_deathTimer.gameObject.SetActive(true);
		// DisableCritical removes this handler, so each critical phase adds it once.
		_deathTimer.OnDeath += PatientDie;
		_deathTimer.ActivateTimer();
		_anim.SetBool("Critical", true);
	}

	protected virtual void DisableCritical()
	{
		_isCritical = false;
		_deathTimer.OnDeath -= PatientDie;
		_deathTimer.DeactivateTimer();
		_deathTimer.gameObject.SetActive(false);
		_anim.SetBool("Critical", false);
	}

	protected virtual void PatientDie()
	{
		DisableCritical();
		_startLying = false;
		ExitPatientTracker.Instance.PatientList.Remove(this);
		_anim.SetBool("Die", true);
		FinishDying();
	}

	public virtual void TurnToBodyBag()
	{
		_meshBase.SetActive(false);
		_bodyBagMesh.SetActive(true);
	}

	void TurnBackToBody()
	{
		_bodyBagMesh.SetActive(false);
		_meshBase.SetActive(true);
	}

	public override void DisablePatient()
	{
		// Restores the normal mesh so a re-enabled patient does not appear as a body bag.
		TurnBackToBody();
		_startLying = false;
		gameObject.SetActive(false);
	}

	public void FinishDying()
	{
		// The body stays on the bed under the cross until the corpse cleaner takes it.
		TurnToDead();
		TurnToBodyBag();
		// SetCrossIcon must have been called first, or this throws a NullReferenceException.
		_crossIcon.SetActive(true);
		AmbulanceManager.Instance.SendCorpseCleaner((BedER)_bed);
	}

	public void SplatBlood()
	{
		_bloodSplatVFX.Play();
	}

	public void SetFirstCamPatient()
	{
	}

	protected virtual void SwitchOutlineMaterials(bool isOutlined)
	{
	}

	public void TurnToDead()
	{
		_rendererDead.material = _deadMaterial;
		_soul.SetActive(true);
	}

	public override void TurnToHealed()
	{
		// The guard is needed because DisableCritical uses _deathTimer, which is only valid while
		// critical.
		if (_isCritical) DisableCritical();
		_startLying = false;
		ExitPatientTracker.Instance.PatientList.Remove(this);
		_meshBase.SetActive(false);
		_meshERTreated.SetActive(true);
	}

	public void TransferBed(Transform bedStart, Action callback)
	{
	}

	public virtual void GetOnERBed(Transform startPos)
	{
		// Snaps straight to the bed's start transform before registering as the bed's patient.
		transform.SetPositionAndRotation(startPos.position, startPos.rotation);
		_bed.SetCurrentPatient(this);
		FinishRollToBed();
	}

	public override void FinishGetOnBed()
	{
		// Taken to a ward bed, she goes on as a ward patient there.
		if (!(_bed is BedER))
		{
			base.FinishGetOnBed();
			return;
		}
		// Treated on the ER bed in time, the patient is out of danger.
		if (_illness.IsTreated) TurnToHealed();
	}

	public virtual void FinishRollToBed()
	{
		StayOnBed();
	}
}

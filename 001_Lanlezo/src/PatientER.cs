using System;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;

/// <summary>
/// Base for the emergency patient variants: Facial, Frozen, NoLimb, Pregnant, Surgery and Toilet
/// all derive from it.
/// </summary>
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

	private const float MAX_LYING_TIME = 60f;

	private float _lyingTimer;

	protected bool _startLying;

	protected DeathTimer _deathTimer;

	/// <summary>
	/// NonSerialized keeps this public flag out of scene and prefab data, so it starts false on
	/// every load.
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

	public bool AlreadyChanged { get; }
	public DeathTimer DeathTimer { get; }
	public bool IsCritical { get; }

	public override void InitPatient(Illness illness)
	{
	}

	protected override void ActivateNavMeshAgent()
	{
	}

	/// <summary>
	/// Unity calls this every frame while the component is enabled.
	/// </summary>
	protected override void Update()
	{
	}

	void ProcessDeathTimer()
	{
	}

	public virtual void StayOnBed()
	{
	}

	/// <summary>
	/// Overridden by Facial, Pregnant and Surgery, so changes to this step reach all three.
	/// </summary>
	protected virtual void EnableCritical()
	{
	}

	protected virtual void DisableCritical()
	{
	}

	protected virtual void PatientDie()
	{
	}

	public virtual void TurnToBodyBag()
	{
	}

	void TurnBackToBody()
	{
	}

	public override void DisablePatient()
	{
	}

	public void FinishDying()
	{
	}

	public void SplatBlood()
	{
	}

	public void SetFirstCamPatient()
	{
	}

	protected virtual void SwitchOutlineMaterials(bool isOutlined)
	{
	}

	public void TurnToDead()
	{
	}

	public override void TurnToHealed()
	{
	}

	public void TransferBed(Transform bedStart, Action callback)
	{
	}

	/// <summary>
	/// Overridden by Frozen, NoLimb, Pregnant and Toilet.
	/// </summary>
	public virtual void GetOnERBed(Transform startPos)
	{
	}

	public override void FinishGetOnBed()
	{
	}

	public virtual void FinishRollToBed()
	{
	}
}

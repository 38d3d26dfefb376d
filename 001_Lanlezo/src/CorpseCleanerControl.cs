using UnityEngine;
using UnityEngine.AI;
/// <summary>
/// Walks a cleaner with a NavMeshAgent to an ER bed, takes the corpse there and returns to where it
/// started. GoToCorpse records the bed and start point and targets the bed's ERStop. Update checks
/// each frame for arrival while _isMoving is set. StopMove then takes the corpse from the bed's
/// CorpsePlacement, snaps the cleaner into place and starts the transfer. After the corpse's
/// TransferDuration, PutCorpseOnBed places it and LeaveTheScene cleans the bed and sends the
/// cleaner home.
/// </summary>
public class CorpseCleanerControl : MonoBehaviour
{
    [SerializeField] NavMeshAgent _navMeshAgent;
    [SerializeField] Animator _anim;

    Transform _target;

    bool _isMoving = false;
    Vector3 _velocity;

    [SerializeField] Transform _corpsePos;
    BedER _bedER;

    PatientControl _corpse;
    Vector3 _startPos;

    [SerializeField] ParticleSystem _nurseStarVFX;

    private void OnEnable()
    {
        EREvent.onErUpgrade += OnErUpgrade;
    }

    private void OnDisable()
    {
        EREvent.onErUpgrade -= OnErUpgrade;
    }

    private void OnErUpgrade()
    {
        StartCoroutine(WaitUpdateTargetPos());
    }

    private System.Collections.IEnumerator WaitUpdateTargetPos()
    {
        yield return new WaitForSeconds(0.5f);
    }

    public void Init()
    {
        _isMoving = true;
    }

    private void FixedUpdate()
    {
    }

    private void Update()
    {
        if (_isMoving && DestinationReached())
        {
            StopMove();
        }
    }

    public void GoToCorpse(BedER bed)
    {
        _bedER = bed;
        _startPos = transform.position;
        // AlignWithBed switches the agent off, so it is switched back on before each trip.
        _navMeshAgent.enabled = true;
        SetTarget(bed.ERStop);
    }


    public void LeaveTheScene()
    {
        // The body goes with the cleaner; the bed is cleaned and free for the next patient.
        _bedER.SetBedClean();
        _bedER.PatientOnBed = false;
        _corpse.DisablePatient();
        _corpse.transform.SetParent(null);
        // With the bed cleared, arriving back home only stops the cleaner and starts no second
        // pickup.
        _bedER = null;
        _navMeshAgent.enabled = true;
        _navMeshAgent.SetDestination(_startPos);
    }

    public void SetTarget(Transform target)
    {
        _isMoving = true;
        // Speed is reset to 3 for every target.
        _navMeshAgent.speed = 3f;
        _target = target;
        _navMeshAgent.SetDestination(_target.position);
    }

    private void StopMove()
    {
        _isMoving = false;
        if (_bedER != null)
        {
            _corpse = _bedER.GetComponent<CorpsePlacement>().Corpse;
            StartCoroutine(AlignWithBed());
            StartCoroutine(TransferCorpse(_bedER.GetComponent<CorpsePlacement>().CorpsePosition));
        }
    }

    private System.Collections.IEnumerator AlignWithBed()
    {
        // The agent is disabled first so it does not pull the cleaner away from the snapped pose.
        _navMeshAgent.enabled = false;
        transform.position = _target.position;
        transform.forward = _target.forward;
        yield return null;
    }


    private void PutCorpseOnBed()
    {
        if (_bedER != null)
        {
            // These values are local, so they act relative to the corpse's current parent.
            _corpse.transform.localPosition = new Vector3(0F, 1.96f, 0F);
            _corpse.transform.localRotation = Quaternion.identity;
            _corpse.transform.localScale = new Vector3(1.5F, 1.5F, 1.5F);
            _bedER.GetComponent<CorpsePlacement>().SwitchCorpseMesh(_corpse.transform);
        }
    }

    private System.Collections.IEnumerator TransferCorpse(Transform corpseTransform)
    {
        _corpse.transform.GetComponent<CorpseControl>().SetTransfer(corpseTransform, 1);
        yield return new WaitForSeconds(_corpse.transform.GetComponent<CorpseControl>().TransferDuration);
        PutCorpseOnBed();
        LeaveTheScene();
    }

    private bool DestinationReached()
    {
        // Distance is rounded to one decimal, e.g. 0.54 becomes 0.5, which counts as arrived when
        // the stopping distance is 0.5.
        return System.Math.Round(_navMeshAgent.remainingDistance, 1) <= _navMeshAgent.stoppingDistance;
    }
}

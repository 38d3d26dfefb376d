/*
 * Moves the ambulance nurse by NavMesh between her post, the ambulance pick-up point, the
 * patient's spot and an ER bed stop, with DOTween turns between legs. SetPatient must come first:
 * it stores the patient and bed and clears the target, and GoToAmbulance only starts when a bed is
 * set and there is no target. While _isMoving, Update drives the agent and, on arrival, picks the
 * next step from which target was reached: fetching the patient, carrying the parented patient, or
 * placing it on the bed and heading back. ER upgrade events raise her walking speed.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class NurseAmbulanceControl : MonoBehaviour
{
    [SerializeField] private NavMeshAgent _navMeshAgent;
    [SerializeField] private Animator _anim;
    private Transform _target;
    private bool _isMoving;
    private Vector3 _velocity;
    [SerializeField] private Transform _startPos;
    [SerializeField] private Transform _patientPos;
    [SerializeField] private Transform _ambulancePickUp;
    private PatientER _currentPatient;
    private BedER _bed;
    [SerializeField] private GameObject _emergencyLight;

    private void Awake()
    {
        // Scales the light uniformly to 85/300, about 0.283 on each axis.
        _emergencyLight.transform.localScale = new Vector3(85f / 300, 85f / 300, 85f / 300);
    }


    private void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a disabled nurse gets no
        // speed raises.
        EREvent.onErUpgrade += this.OnErUpgrade;
    }
    private void OnDisable()
    {
        EREvent.onErUpgrade -= this.OnErUpgrade;
    }

    private void FixedUpdate()
    {
        // While a bed is assigned and its patient is not on it yet, any target that is set is
        // replaced with the patient spot on each physics step.
        if (_target != null && _bed != null)
            if (_bed.PatientOnBed == false)
                _target = _patientPos;
    }

    private void Update()
    {
        if (_isMoving)
        {
            _velocity = _navMeshAgent.velocity;
            // Only the x of the normalized velocity is sent, so the parameter stays between -1 and
            // 1.
            _anim.SetFloat("Velocity", _velocity.normalized.x);

            // Set every frame so that a target transform which moves is still followed.
            _navMeshAgent.SetDestination(_target.position);
            if (DestinationReached())
            {
                // Arrival at her post matches none of the branches below, so she stays stopped
                // with _target still set until SetPatient clears it.
                StopMove();
                StartCoroutine(TurnToAmbulance());
                if (_target == _ambulancePickUp)
                    GetPatient();
                else if (_target == _patientPos)
                {
                    // Parenting makes the patient travel with her to the bed stop, where it is
                    // undone.
                    _currentPatient.transform.SetParent(transform);
                    StartCoroutine(MoveToBed());
                }
                else if (_bed != null && _target == _bed.ERStop)
                {
                    _currentPatient.transform.SetParent(null);
                    _currentPatient.GetOnERBed(_bed.ERBedPos);
                    // Cleared before ReturnToPost, so she holds no patient on the way back.
                    _currentPatient = null;
                    ReturnToPost();
                }
            }
        }
    }

    /// <summary>
    /// The ambulance has brought this patient for this bed.
    /// </summary>
    public void SetPatient(PatientER patient, BedER bed)
    {
        _currentPatient = patient;
        _bed = bed;
        _target = null;
    }

    public void GoToAmbulance()
    {
        // Runs only with a bed assigned and no target.
        if (_bed != null && _target == null)
        {
            _target = _ambulancePickUp;
            _isMoving = true;
            _currentPatient.NotifyAboutAmbulance();
            StartCoroutine(WaitUpdateTargetPos());
        }
    }

    public void GetPatient()
    {
        _target = _patientPos;

        _isMoving = true;
        _navMeshAgent.velocity = new Vector3(0, 0, 0);
    }

    public IEnumerator MoveToBed()
    {
        _velocity = new Vector3(0, 0, 0);
        _target = _bed.ERStop;
        StartCoroutine(ResumeRotation());
        // The 0.4 s wait lets the 0.24 s turn started by ResumeRotation finish before she moves
        // again.
        yield return new WaitForSeconds(.4f);
        _isMoving = true;
        _navMeshAgent.velocity = new Vector3(0, 0, 0);
    }

    private void OnErUpgrade()
    {
        // Each event adds a flat 0.25, so a speed of 3.5 becomes 3.75 after one event and 4 after
        // two.
        _navMeshAgent.speed += .25f;
    }

    private IEnumerator WaitUpdateTargetPos()
    {
        while(_isMoving && _target == _ambulancePickUp)
        {
            _target = _ambulancePickUp;
            yield return null;
        }
    }

    public void ReturnToPost()
    {
        _bed = null;
        _target = _startPos;
        _isMoving = true;
        _navMeshAgent.velocity = new Vector3(0, 0, 0);
        StartCoroutine(TurnOutwards());
    }

    private IEnumerator TurnOutwards()
    {
        // She faces -160 degrees, holds for 0.9 s, then turns back to zero over 0.4 s.
        transform.DOLocalRotate(new Vector3(0, -160, 0), .4f);
        yield return new WaitForSeconds(.9f);
        transform.DOLocalRotate(new Vector3(0, 0, 0), .4f);
        yield return new WaitForSeconds(.4f);
    }

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    private void StopMove()
    {
        _navMeshAgent.velocity = Vector3.zero;
        _anim.SetBool("isMoving", false);
        _isMoving = false;
    }

    private IEnumerator AlignWithBed()
    {
        _anim.SetBool("isDriving", false);
        Vector3 directionToTarget = _bed.transform.position - transform.position;
        float angleToFace = Vector3.SignedAngle(transform.forward, directionToTarget, Vector3.up);
        transform.DORotate(transform.localEulerAngles + new Vector3(0, (int)-angleToFace, 0), 1.5f, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);

        yield return new WaitForSeconds(2);
    }

    private IEnumerator ResumeRotation()
    {
        transform.DORotate(new Vector3(0, 0, 0), .24f);
        yield break;
    }

    private IEnumerator TurnToAmbulance()
    {
        transform.DOLocalRotate(new Vector3(0, -160, 0), .4f);
        yield return new WaitForSeconds(.3f);
        yield return new WaitForSeconds(.2f);
        yield break;
    }

    private bool DestinationReached()
    {
        // Height is ignored for the exact match, but the distance test uses full 3D positions;
        // with a stopping distance of 0.5, a gap of 0.4 counts as arrived.
        Vector3 destination = new Vector3(_target.position.x, transform.position.y, _target.position.z);

        if (transform.position == destination || Vector3.Distance(transform.position, _target.position) < _navMeshAgent.stoppingDistance)
            return true;
        else
            return false;
    }

    private void LogVersion()
    {
    }
}

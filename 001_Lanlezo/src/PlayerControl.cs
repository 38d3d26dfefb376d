using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Moves the doctor by joystick, turns them toward a bed in reach, and decides through
/// CanActivateZone when a zone or bed may activate.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    private Rigidbody _rgbd;

    // Reference to the Joystick component for movement input
    [SerializeField] private Joystick _joystick;

    // Animator component for controlling player animations
    private Animator _anim;

    // Access the PlayerAnimControl script to play animations
    private PlayerAnimControl _playerAnimControl;

    // Direction vectors for movement
    private Vector3 _forward, _right;

    // Boolean indicating whether the player is moving or not
    private bool _isMoving;

    // Reference to the position where stacked items are placed
    [SerializeField] private Transform _stackSlot;

    // Reference to the position of the cursor for stacking items
    [SerializeField] private Transform _stackSlotCursor;

    // Reference to the position where attachments are placed
    [SerializeField] private Transform _attachSlot;

    // Variables for tracking player standing time in zones
    private float _standTimer;
    // Boolean to check if player is standing in a zone
    private bool _isStandingInZone;
    // Boolean to check if player is above a zone
    private bool abv;

    // Time required to activate the zone
    private const float STAND_TIME = .5f;

    // Reference to the player's bed transform
    private Transform _bedTransform;
    // Vector to store the position the player should look at when near the bed
    private Vector3 _bedPositionToLookAt;

    // Boolean indicating whether the player is treating a patient
    private bool _isTreatingPatient = false;
    // Boolean indicating whether the player is currently turning to face the bed
    private bool _isTurningToBed = false;

    // Reference to the illness being treated
    private Illness _illnessToTreat;

    // Boolean indicating if the treatment animation is playing
    private bool _isTreatmentAnimPlaying;

    // Serialized fields for switching between normal and boost animations
    [SerializeField] private RuntimeAnimatorController _normalController, _boostController;

    // Reference to the object that plays the boost sound
    [SerializeField] private GameObject _boostObject;

    // Walk speed multipliers: the current one, and the one used while carrying
    [SerializeField] private float _carrySpeedMultiplier = 1f;
    private float _speedMultiplier = 1f;

    // Getter for the Animator component
    public Animator Anim { get { return _anim; } }
    // Getter for IsMoving boolean
    public bool IsMoving { get { return _isMoving; } }
    // Getter for StackSlot transform
    public Transform StackSlot { get { return _stackSlot; } }
    // Getter for StackSlotCursor transform
    public Transform StackSlotCursor { get { return _stackSlotCursor; } }
    // Getter for AttachSlot transform
    public Transform AttachSlot { get { return _attachSlot; } }
    // Property to check if the player can activate the zone
    public bool CanActivateZone { get; private set; }
    // Getter for BedTransform
    public Transform BedTransform { get { return _bedTransform; } }
    // Getter for IllnessToTreat
    public Illness IllnessToTreat { get { return _illnessToTreat; } }
    // Getter for IsTreatmentAnimPlaying
    public bool IsTreatmentAnimPlaying { get { return _isTreatmentAnimPlaying; } }
    // Whether the player is boosting
    public bool _boosting { get; private set; }
    // Walk speed multiplier while carrying
    public float CarrySpeedMultiplier { get { return _carrySpeedMultiplier; } }

    // Called when the object is initialized
    private void Awake()
    {
        // Initialize the Rigidbody and Animator components
        _rgbd = GetComponent<Rigidbody>();
        _anim = GetComponent<Animator>();
        // Takes the first PlayerAnimControl on this object or its children.
        _playerAnimControl = GetComponentInChildren<PlayerAnimControl>();

        // Call InitDirection to set initial movement directions
        InitDirection();
    }

    // Initializes movement direction vectors
    private void InitDirection()
    {
        // Forward direction is set to the camera's backward direction, flat on the ground
        _forward = Vector3.Scale(Camera.main.transform.forward * -1, new Vector3(1, 0, 1)).normalized;
        // Right direction is set to the world's forward direction
        _right = Camera.main.transform.right;
    }

    // Update is called once per frame to handle player movement and actions
    private void Update()
    {
        // Check if we are in the game scene before handling input and movement
        if (GameManager.Instance.CurrentState == GameManager.GameState.Game)
        {
            // Handle horizontal and vertical movement using joystick input
            float hor = _joystick.Horizontal;
            float ver = _joystick.Vertical;


            // Only handle movement and logic if the player is not treating a patient or turning to a bed
            if (!_isTreatingPatient && !_isTurningToBed)
            {
                // Handle gameplay movement
                Move();


                // Handle player standing in zones for activation
                if ((hor != 0 || ver != 0) && _standTimer < STAND_TIME)
                {
                    // While the stick is pushed and the player has stood for less than 0.5
                    // seconds, the zone check is skipped this frame.
                    return; // Prevent activation if the player is moving or the time hasn't passed
                }
                else if (_isStandingInZone && !_isMoving && _standTimer >= STAND_TIME && !CanActivateZone)
                {
                    // Set once the player has stood still in a zone for 0.5 seconds. Stand time
                    // grows in OnTriggerStay, not here.
                    CanActivateZone = true; // Activate zone if conditions are met
                    return;
                }
            }
        }

        //Pause, Win, etc 
        else
        {
            // Reset animator states if not in the game scene
            _anim.SetBool("isRunning", false);
            // Outside the Game state, the run and carry flags are forced off every frame.
            _anim.SetBool("isCarrying", false);
        }

    }

    // FixedUpdate is used to handle physics calculations
    private void FixedUpdate()
    {
    }


    // Multiplies the walk speed, e.g. by CarrySpeedMultiplier while carrying and by 1 after
    public void SpeedMultiplier(float multiplier)
    {
        _speedMultiplier = multiplier;
    }

    // Stops the player where it stands
    public void StopMove()
    {
        _rgbd.linearVelocity = Vector3.zero;
    }

    // Walks the player straight to the zone at walk speed, then calls onArrive
    public IEnumerator AutoMoveToZone(Transform zone, System.Action onArrive)
    {
        while (transform.position != zone.position)
        {
            transform.position = Vector3.MoveTowards(transform.position, zone.position, PlayerManager.Instance.PlayerMoveSpeed * Time.deltaTime);
            yield return null;
        }
        StopMove();
        onArrive?.Invoke();
    }

    /// Resets the stand timer
    public void ResetStandTimer()
    {
        // Reset the standing timer
        _standTimer = 0f;
    }

    // Stops the player from turning toward the bed
    private void StopTurningToBed()
    {
        _isTurningToBed = false;
    }

    // Coroutine to make the player turn toward the bed
    private IEnumerator TurnToBed()
    {
        // Move stays blocked in Update until StopTurningToBed clears this flag; finishing the turn
        // does not clear it.
        _isTurningToBed = true; // Set turning flag

        // Loop to rotate the player toward the bed
        while (true)
        {
            // Calculate direction to bed
            Vector3 directionToBed = _bedPositionToLookAt - transform.position;

            // If close to the target direction, exit
            if (Vector3.Angle(transform.forward, directionToBed) < 1f)
            {
                // Ends once the player faces within 1 degree of the bed.
                yield break;
            }

            // Calculate rotation quaternion
            Quaternion rotation = Quaternion.LookRotation(directionToBed);

            // Slowly rotate towards the bed
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 0.1f);

            // Each frame closes 10% of the remaining rotation, so turn speed depends on frame
            // rate.
            yield return null; // Wait for the next frame
        }
    }

    // Handles player movement
    private void Move()
    {
        float inputMagnitude = 0.0f;

        // _isMoving follows the on-screen joystick that sets the velocity.
        inputMagnitude = Mathf.Abs(_joystick.Horizontal) + Mathf.Abs(_joystick.Vertical);

        // _forward is the negated camera forward, so pushing the stick up moves against the
        // camera's look direction. Right follows the camera's right.
        float hor = _joystick.Horizontal;
        float ver = _joystick.Vertical;
        // Calculate the movement direction
        Vector3 _direction = (_right * hor + _forward * ver).normalized;
        
        // The direction is normalized, so any tilt gives full walk speed: Horizontal 0.2 moves as
        // fast as 1. Zero input sets zero velocity, so the body stops at once. An ad speed boost multiplies it.
        _rgbd.linearVelocity = _direction * PlayerManager.Instance.PlayerMoveSpeed * _speedMultiplier * AdController.Instance.SpeedBoost
            * (UpgradeManager.Instance.MoveSpeedMultiplier + UpgradeTreeManager.Instance.MoveSpeedMultiplier);

        if (_direction != Vector3.zero)
        {
            // From standstill the turn snaps with a factor of 1; while moving it eases at 10% per
            // frame.
            float val = _isMoving ? 0.1f : 1f;
            // 'Lerp' Rotates the player smoothly
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(_direction), val);
        }
        
        if (inputMagnitude != 0) _isMoving = true;
        else _isMoving = false;
        _anim.SetBool("isRunning", _isMoving);
    }

    // Sets the speed for treatment actions
    private void SetTreatmentSpeed()
    {
        _anim.SetBool("isRunning", false); // Stop running animation
    }

    // Finishes the treatment and resets states
    public void FinishTreatment()
    {
        // Stop any ongoing treatment animation
        _isTreatmentAnimPlaying = false;
    }

    // Whether the boost power may be used
    public bool canUsePower;

    // The player's scale, which a bed zone changes while the player treats there
    public Vector3 localScale { get => transform.localScale; set => transform.localScale = value; }

    // Getter for the Animator component, as the bed zones call it
    public Animator GetAnimator() => _anim;

    // Lets the player walk, or holds it in place (and stops it) while it treats at a bed
    public void SetMoving(bool canMove)
    {
        _isTreatingPatient = !canMove;
        if (!canMove) StopMove();
    }

    // Manages player boost state
    public void PlayerBoostSwitch(bool isBoostOn)
    {
        // Set boost state based on current pill count
        _boosting = isBoostOn;
        int pillCount = MainManager.Instance.PillCounter.GetPillCount();
        // Each call spends one pill, so 3 becomes 2, whatever isBoostOn is.
        MainManager.Instance.PillCounter.SetPillCount(pillCount - 1); // Decrease pill count
    }

    // Makes the player look at the bed when near
    private void LookAtBed()
    {
        transform.LookAt(_bedTransform); // Rotate to look at the bed
    }

    // Triggered when the player enters a zone
    private void OnTriggerEnter(Collider other)
    {
        //If it's a Refutil switch to player
        if (other.tag == "Zone" && !PlayerManager.Instance.IsCarryingStack && other.GetComponent<RefutilZone>() != null)
        {
            // Only a RefutilZone entered with empty hands counts here. The player keeps control:
            // Move runs, and standing still in it for STAND_TIME sets CanActivateZone.
            _standTimer = 0; // Reset timer for standing
            ResetStandTimer(); // Reset stand timer

            _isStandingInZone = true;
            _isTreatingPatient = false;
        }
      
    }

    // Continuously checks the player while standing in a zone
    private void OnTriggerStay(Collider other)
    {
        // With items on the stack and none of them attached, the stand timer stays at zero, so no
        // zone can activate.
        if (!PlayerManager.Instance.HasAttachBed && PlayerManager.Instance.IsCarryingStack)
        {
            ResetStandTimer(); // Reset timer if no attached item
            return;
        }

        if (other.gameObject.CompareTag("Zone"))
        {
            // Inside a physics callback Time.deltaTime is the fixed step, and each overlapping
            // zone adds its own share.
            _standTimer += Time.deltaTime; // Increment the timer
            if (other.GetComponent<GaugeZone>() == null)
            {
                return;
            }
        }
        else if (other.gameObject.CompareTag("Bed")) // Trigger to turn toward the bed
        {
            if (!_isTreatingPatient) // Check if not already treating
            {
                if (!CanActivateZone) // Check if treatment can't activate
                {
                    // Set before the illness checks, so a bed is evaluated once per stay. A
                    // locked, treated or untreatable bed is not checked again until the player
                    // leaves and re-enters.
                    CanActivateZone = true; // Activate treatment

                    _bedTransform = other.transform; // Set the bed transform
                    
                    // The bed's illness is the illness of the patient lying on it.
                    Illness illness = _bedTransform.GetComponent<Bed>().CurrentPatient.PatientIllness;
                    if (illness._isUnlocked)
                    {
                        if (!illness.IsTreated)
                        {
                            // Refreshes IsTreatable before it is read.
                            illness.TreatableCheck();
                            //If treatable
                            if (illness.IsTreatable)
                            {
                                _illnessToTreat = illness; // Get the illness

                                // Keeps to one turn coroutine at a time.
                                if (!_isTurningToBed)
                                {
                                    _bedPositionToLookAt = _bedTransform.position; // Set position to look at
                                    _bedPositionToLookAt.y = transform.position.y; // Keep y-axis level with player
                                    StartCoroutine(TurnToBed()); // Target bed
                                }
                            }
                            else
                            {
                                _bedTransform = null; // Clear bed transform

                                StopTurningToBed(); // Allow normal bed selection
                            }
                        }
                        else
                        {
                            _bedTransform = null; // Clear bed transform

                            StopTurningToBed(); // Allow normal bed selection
                        }
                    }
                    else
                    {
                        // The first stay on a locked bed only unlocks it; treatment needs a fresh
                        // entry.
                        illness.IsUnlocked = true;
                    }
                    


                }
            }
        }
    }

    // Triggered when the player exits a zone
    private void OnTriggerExit(Collider other)
    {
        // Any trigger exit clears activation and the stand timer, even an exit from an unrelated
        // collider.
        CanActivateZone = false; // Deactivate zone activation

        _standTimer = 0; // Reset stand timer

        if (other.CompareTag("Bed"))
        {
            _illnessToTreat = null; // Clear illness to treat
            _isTreatingPatient = false; // Stop treatment

            _bedTransform = null; // Clear bed transform

            StopTurningToBed(); // Allow normal bed selection
        }
        else if (other.CompareTag("Zone")) // Trigger to give Player priority on zone activation
        {
            GaugeZone gaugeZone = other.GetComponent<GaugeZone>();
            if (gaugeZone != null)
            {
                // Stops every coroutine on that zone, including the gauge fill, before PlayerLeft
                // runs.
                gaugeZone.StopAllCoroutines();
                if (gaugeZone is PopUpZone)
                {
                    if (gaugeZone._gauge != null)
                    {
                        GameObject go = gaugeZone._gauge.gameObject;
                        // The PopUpZone gauge is shrunk to zero and hidden so it does not stay on
                        // screen.
                        go.transform.localScale = Vector3.zero;
                        go.SetActive(false);
                    }
                }
                //For if we leave to cancel the zone
                gaugeZone.PlayerLeft();
            }
            // Cleared only on Zone exits.
            _isStandingInZone = false;
        }

    }
}

/*
 * Holds the scene-wide player state: whether input is allowed, money saved to PlayerPrefs, the
 * carried bed with its patient, and a vertical stack of carried items. The public queries combine
 * _canControl with PlayerControl flags, so other systems can ask whether the player is acting.
 * Picking up a bed or stack items reparents the objects under PlayerControl slots, animates them
 * with short coroutines and applies the carry speed multiplier; removing or returning them sets
 * the speed back to 1. A delivery takes control away, fades and switches the camera, auto-moves
 * the player, and then returns the bed and restores control.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

public class PlayerManager : Singleton<PlayerManager>
{
    public Transform PlayerTransform => _player.transform;
    [SerializeField] private PlayerControl _player;
    private bool _canControl;
    /// <summary>
    /// Even with control, zone activation is refused while the player is boosting.
    /// </summary>
    public bool PlayerCanActivateZone => _canControl && !_player._boosting;
    public bool IsPlayerMoving => _canControl && _player.IsMoving;
    public bool IsPlayerTreating => _canControl && _player.IsTreatmentAnimPlaying;
    public bool CanControl => _canControl;
    /// <summary>
    /// Each of the three parts already requires _canControl, so this is false whenever control is
    /// taken away.
    /// </summary>
    public bool IsControlling => PlayerCanActivateZone || IsPlayerMoving || IsPlayerTreating;

    [SerializeField] private GameObject _controlDetection;
    public float PlayerMoveSpeed;

    public float BasePlayerTreatmentSpeedMultiplier;
    public float PlayerTreatmentSpeedMultiplier;
    public float NurseMoveSpeed;
    private GameObject _attachment;
    public GameObject AttachBed { get; private set; }
    public bool HasAttachBed { get; private set; }
    private PatientControl _patientOnAttachBed;
    public PatientControl PatientOnAttachBed => _patientOnAttachBed;
    public bool IsInBedZone;

    /// <summary>
    /// Carried items, bottom first; an item's list index times _yOffset is its height in the slot.
    /// </summary>
    private List<GameObject> _stackList;
    /// <summary>
    /// Capacity, set in Start from the number of StackControl components under the player.
    /// </summary>
    private int _maxCount;
    /// <summary>
    /// Counts items still treated as carried: it rises in GetStack but falls only when a removal
    /// animation finishes, so it can exceed _stackList.Count while items are in flight.
    /// </summary>
    private int _stackIndex;
    private float _yOffset;

    private bool _canTakeStack;
    public bool CanTakeStack => _canTakeStack;
    /// <summary>
    /// Because this reads _stackIndex, it stays true until the last removed item has landed.
    /// </summary>
    public bool IsCarryingStack => _stackIndex >= 1;
    public bool IsInUnlockZone;

    private float _totalMoney;
    /// <summary>
    /// Fractions are floored, so a stored 12.7 reads as 12.
    /// </summary>
    public int TotalMoney => Mathf.FloorToInt(_totalMoney);
    private const string MONEY_KEY = "Money";
    [SerializeField] private int _testingStartMoney;

    protected override void Awake()
    {
        base.Awake();
        _stackList = new List<GameObject>();
    }

    private void Start()
    {
        // The player needs at least one StackControl child, since the last element is read next.
        StackControl[] stackControls = _player.GetComponentsInChildren<StackControl>();
        _maxCount = stackControls.Length;

        StackControl lastStackControl = stackControls[_maxCount - 1];
        // The last StackControl's local y scale becomes the vertical spacing between stacked
        // items.
        _yOffset = lastStackControl.GameObject.transform.localScale.y;

        // A missing key reads as 0. The testing amount is added on every load but is saved only at
        // the next money change.
        _totalMoney = PlayerPrefs.GetFloat(MONEY_KEY);
        _totalMoney += _testingStartMoney;
    }

    private void Update()
    {
        // Pressing M adds 5000 through IncreaseMoney, so the new total is saved.
        if (Input.GetKeyDown(KeyCode.M))
            MoneyCheat();
    }

    public void MoneyCheat()
    {
        IncreaseMoney(5000);
    }

    public void IncreaseMoney(float amount)
    {
        _totalMoney += amount;
        PlayerPrefs.SetFloat(MONEY_KEY, _totalMoney);
    }

    public int DecreaseMoney(int amount)
    {
        // Returns the amount actually taken: with a balance of 120, asking for 150 returns 0 and
        // leaves the money as it is, while asking for 120 succeeds and leaves 0.
        if (_totalMoney < amount) return 0;

        _totalMoney -= amount;
        PlayerPrefs.SetFloat(MONEY_KEY, _totalMoney);

        return amount;
    }

    #region Bed
    public void GetAttach(GameObject attachment)
    {
        // Only one bed is carried at a time, so a second call is ignored.
        if (HasAttachBed) return;

        StackSfxManager.Instance.GetBedSfx();
        _attachment = attachment;
        AttachBed = attachment;
        HasAttachBed = true;
        // The bed object itself must carry the PatientControl, because its CurrentZone is read
        // right away.
        _patientOnAttachBed = attachment.GetComponent<PatientControl>();

        // remove from zone
        BedDeliverZone currentZone = _patientOnAttachBed.CurrentZone;
        // Taking the bed out of a deliver zone frees that zone's place for another patient.
        if (_patientOnAttachBed.IsInAnyDeliverZone && currentZone != null)
            currentZone.RemovePatient(_patientOnAttachBed);

        _player.transform.SetParent(null);

        // player movement
        _player.SpeedMultiplier(_player.CarrySpeedMultiplier);

        // Ease the bed into the player's attach slot pose over 0.2 s.
        StartCoroutine(AlignAttachmentToPlayer(attachment));
    }

    /// <summary>
    /// Replaces only the patient reference; the bed and the speed are left as they are.
    /// </summary>
    public void SetPatientOnAttachment(PatientControl patient)
    {
        _patientOnAttachBed = patient;
    }

    /// <summary>
    /// With isFirstPatient set, the fade-out and its 0.5 s wait are skipped.
    /// </summary>
    public void TriggerAlignPlayerToDeliverZone(GameObject zone, bool isFirstPatient = false)
    {
        StartCoroutine(AlignPlayerToDeliverZone(zone, isFirstPatient));
    }

    /// <summary>
    /// Set to true for one second after a first-patient delivery; any delivery started in that
    /// window also skips the fade-out.
    /// </summary>
    private bool _isFirstDelivery;

    private IEnumerator AlignPlayerToDeliverZone(GameObject zone, bool isFirstPatient)
    {
        if (isFirstPatient)
        {
            _isFirstDelivery = true;
            StartCoroutine(FirstDeliveryDelay());
        }

        // Control stays off until the auto-move callback below runs.
        _canControl = false;
        if (!_isFirstDelivery)
        {
            SettingsManager.Instance.FadeOut();
            yield return new WaitForSeconds(.5f);
        }

        SettingsManager.Instance.FadeIn();

        CameraManager.Instance.ChangeCameraBetweenZone();

        // may delay if there are more than 1 patient
        yield return new WaitForSeconds(.2f);

        // When the auto-move completes, the bed is returned first, then control and the camera
        // priority are restored.
        StartCoroutine(
            _player.AutoMoveToZone(zone.transform, () =>
            {
                ReturnBed();

                _canControl = true;
                CameraManager.Instance.ResetCameraPriority();
            })
        );
    }

    private IEnumerator FirstDeliveryDelay()
    {
        yield return new WaitForSeconds(1f);
        _isFirstDelivery = false;
    }

    /// <summary>
    /// Each frame lerps from the current local pose with t rising from 0 to 1 over 0.2 s, so the
    /// motion starts fast and slows; the values after the loop snap it exactly onto the slot.
    /// </summary>
    private IEnumerator AlignAttachmentToPlayer(GameObject obj)
    {
        float elapsedTime = 0f;
        Transform attachSlot = _player.AttachSlot;

        while (elapsedTime < 0.2f)
        {
            float t = elapsedTime / 0.2f;
            obj.transform.localPosition = Vector3.Lerp(
                obj.transform.localPosition, attachSlot.localPosition, t
            );
            obj.transform.localRotation = Quaternion.Slerp(
                obj.transform.localRotation, attachSlot.localRotation, t
            );

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        obj.transform.localPosition = attachSlot.localPosition;
        obj.transform.localRotation = attachSlot.localRotation;
    }

    /// <summary>
    /// The bed needs a StackControl, because MoveStackObjToTarget reads its MoveParent1.
    /// _attachment keeps referencing the bed after RemoveAttach, while AttachBed and the patient
    /// are cleared at once.
    /// </summary>
    private void ReturnBed()
    {
        StartCoroutine(AlignAttachmentToPlayer(_attachment));
        _attachment.transform.SetParent(null);
        StartCoroutine(MoveStackObjToTarget(_attachment, PatientHolder.Instance.transform, null));
        RemoveAttach();
    }

    public void RemoveAttach()
    {
        // Speed is set back to 1 here whether or not stack items are still carried.
        HasAttachBed = false;
        AttachBed = null;

        _patientOnAttachBed = null;
        _player.SpeedMultiplier(1f);
        StackSfxManager.Instance.GiveBackBedSfx();
    }
    #endregion

    #region Stack
    public bool StackFullCheck()
    {
        // Items already removed from the list but still flying out are not counted.
        return _stackList.Count == _maxCount;
    }

    /// <summary>
    /// The new item is placed at _yOffset times the count before it is added: with two items
    /// carried and a _yOffset of 0.5 it sits at y = 1.0.
    /// </summary>
    public void GetStack(GameObject stackObj)
    {
        // the player's stack slot
        Transform slot = _player.StackSlot;

        // set parent as slot
        stackObj.transform.SetParent(slot);

        // offset the y position based on number of stack in list
        Vector3 newPos = new(0, _yOffset * _stackList.Count, 0);

        // change new stack to local position  for later stack orientation parenting 
        stackObj.transform.localPosition = newPos;

        // add to stackList
        _stackList.Add(stackObj);

        // coroutine to change parenting
        StartCoroutine(MoveStackObjToPlayer(stackObj, slot));

        // stack index
        _stackIndex++;

        // player speed
        _player.SpeedMultiplier(_player.CarrySpeedMultiplier);
    }

    /// <summary>
    /// Phase one drops the item from one full stack height above its slot height down to that
    /// height; phase two settles MoveParent1 at the slot origin and turns it to the slot's
    /// rotation, with MoveParent2 copying it.
    /// </summary>
    private IEnumerator MoveStackObjToPlayer(GameObject stackObj, Transform slot)
    {
        // The index is read once, so the target height does not change if items below are removed
        // during the animation.
        int firstStackIndex = _stackList.IndexOf(stackObj);
        StackControl stackControl = stackObj.GetComponent<StackControl>();
        Transform moveParent1 = stackControl.MoveParent1;
        Transform moveParent2 = stackControl.MoveParent2;

        float elapsedTime = 0;
        float targetYOffset = _yOffset * firstStackIndex;
        // Example: with _maxCount 10, _yOffset 0.5 and index 2, the item falls from y = 6.0 to y =
        // 1.0.
        float normalYOffset = _yOffset * _maxCount;

        while (elapsedTime < 0.2f)
        {
            stackObj.transform.localPosition = new Vector3(
                0,
                Mathf.Lerp(targetYOffset + normalYOffset, targetYOffset, elapsedTime / 0.2f),
                0
            );

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        stackObj.transform.localPosition = new Vector3(0, targetYOffset, 0);

        // begin lerp
        elapsedTime = 0f;

        // Mathf.Lerp clamps t, so with the 4x factor MoveParent1 reaches y = 0 after 0.05 s while
        // the rotation keeps easing for the full 0.2 s.
        while (elapsedTime < 0.2f)
        {
            // parent1, keep moving towards new position
            Vector3 newPos = new Vector3(
                0,
                Mathf.Lerp(targetYOffset, 0, elapsedTime / 0.2f * 4f),
                0
            );

            moveParent1.localPosition = newPos;

            // parent1, lerp orientation to slot orientation
            Quaternion newRot = Quaternion.Slerp(moveParent1.rotation, slot.rotation, elapsedTime / 0.2f);
            moveParent1.rotation = newRot;

            // parent2 towards parent1
            moveParent2.localPosition = moveParent1.localPosition;
            moveParent2.localRotation = moveParent1.localRotation;


            elapsedTime += Time.deltaTime;
            yield return null;
        }

        moveParent1.localPosition = Vector3.zero;
        moveParent1.rotation = slot.rotation;
        moveParent2.localRotation = moveParent1.localRotation;

        // Runs for every item, but FinishTakeStack acts only for the bottom one.
        FinishTakeStack(stackObj);
    }

    /// <summary>
    /// Reparents the item to target first, then eases it toward a random landing offset and calls
    /// back.
    /// </summary>
    private IEnumerator MoveStackObjToTarget(GameObject stackObj, Transform target, System.Action callback)
    {
        float elapsedTime = 0f;
        StackControl stackControl = stackObj.GetComponent<StackControl>();
        Transform moveParent1 = stackControl.MoveParent1;


        stackObj.transform.SetParent(target);

        // X and z are random in ±0.3; the height comes from PatientHolder's queue even when target
        // is another transform. With a queue of 4 and a _yOffset of 0.5, y = 2.5.
        Vector3 localOffset = new Vector3(
            Random.Range(-.3f, .3f),
            _yOffset * PatientHolder.Instance.Queue.Count + 0.5f,
            Random.Range(-.3f, .3f)
        );

        Quaternion stackAlignRot = Quaternion.identity;

        while (elapsedTime < 0.2f)
        {
            stackObj.transform.rotation =
                Quaternion.Slerp(moveParent1.transform.rotation, stackAlignRot, elapsedTime / 0.2f);
            stackObj.transform.localPosition = Vector3.Lerp(moveParent1.transform.position, localOffset,
                elapsedTime / 0.2f);
            moveParent1.localPosition = stackObj.transform.localPosition;

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        stackObj.transform.localRotation = stackAlignRot;
        stackObj.transform.localPosition = localOffset;
        // A null callback is allowed.
        if (callback != null) callback();
    }

    // ordering check if stackObj has any slot parenting
    public void FinishTakeStack(GameObject stackObj)
    {
        // Only the bottom item enables stack taking, changes the camera and schedules detection;
        // the other items return here.
        if (_stackList[0] != stackObj) return;

        // enable canTakeStack
        _canTakeStack = true;

        // zoom in
        CameraManager.Instance.ChangeCameraBetweenZone();

        // try detection
        StartCoroutine(DetectionDelay());

        // After 0.6 s the player stops and the detection object turns on; TakeAwayControl turns it
        // off again.
        IEnumerator DetectionDelay()
        {
            yield return new WaitForSeconds(.6f);
            _player.StopMove();
            _controlDetection.SetActive(true);
        }
    }

    /// <summary>
    /// Requires a non-empty list. The collider is disabled first so the item in flight triggers
    /// nothing. The count is checked after removal: with items left this one is destroyed, and
    /// the last one stays at the target, no longer carried, and treatment ends.
    /// </summary>
    public void RemoveTopStack(Transform target, System.Action addDrugCallback)
    {
        // ^1 takes the top item. Because it leaves the list at once, StackFullCheck and GetStack
        // placement already see the smaller count while it flies.
        GameObject objToRemove = _stackList[^1];
        _stackList.Remove(objToRemove);

        objToRemove.transform.GetComponent<BoxCollider>().enabled = false;

        StartCoroutine(MoveStackObjToTarget(
            objToRemove,
            target,
            () =>
            {
                if (_stackList.Count >= 1)
                    RemoveStack(objToRemove);
                else
                {
                    _stackIndex--;
                    _player.SpeedMultiplier(1f);
                    PlayerFinishTreatment();
                }

                // Runs after either branch, so addDrugCallback must not be null.
                addDrugCallback();
            }
        ));
    }

    public void RemoveStack(GameObject objToRemove)
    {
        _stackIndex--;
        Destroy(objToRemove);
        // Speed is set back to 1 only when the counter reaches zero.
        if (_stackIndex == 0) _player.SpeedMultiplier(1f);
    }

    /// <summary>
    /// Same landing offset as MoveStackObjToTarget, but interpolated in local space, moving both
    /// parents, with no callback; the item is removed once it has landed.
    /// </summary>
    private IEnumerator MoveBottomStackObjToTarget(GameObject stackObj, Transform target)
    {
        float elapsedTime = 0f;
        StackControl stackControl = stackObj.GetComponent<StackControl>();
        Transform moveParent1 = stackControl.MoveParent1;
        Transform moveParent2 = stackControl.MoveParent2;

        stackObj.transform.SetParent(target);

        Vector3 localOffset = new Vector3(
            Random.Range(-.3f, .3f),
            _yOffset * PatientHolder.Instance.Queue.Count + 0.5f,
            Random.Range(-.3f, .3f)
        );

        Quaternion stackAlignRot = Quaternion.identity;
        stackObj.GetComponent<BoxCollider>().enabled = false;

        while (elapsedTime < 0.2f)
        {
            stackObj.transform.localRotation = Quaternion.Slerp(
                moveParent1.transform.localRotation, stackAlignRot, elapsedTime / 0.2f
            );
            stackObj.transform.localPosition = Vector3.Lerp(
                moveParent1.transform.localPosition, localOffset, elapsedTime / 0.2f
            );

            moveParent1.localPosition = stackObj.transform.localPosition;
            moveParent2.localPosition = stackObj.transform.localPosition;

            elapsedTime += Time.deltaTime;
            yield return null;
        }

        stackObj.transform.localRotation = stackAlignRot;
        stackObj.transform.localPosition = localOffset;
        RemoveStack(stackObj);
    }

    public void RemoveBottomStack(Transform target)
    {
        // Requires a non-empty list; the bottom item is the one taken.
        GameObject objToRemove = _stackList[0];
        _stackList.Remove(objToRemove);

        StartCoroutine(MoveBottomStackObjToTarget(
            objToRemove,
            target
        ));

        // Only the new bottom item's collider is switched back on.
        if (_stackList.Count > 0)
            _stackList[0].GetComponent<BoxCollider>().enabled = true;

    }

    #endregion

    /// <summary>
    /// Besides blocking input, this stops stack taking and hides the detection object;
    /// GiveBackControl restores only _canControl.
    /// </summary>
    public void TakeAwayControl()
    {
        _canControl = false;
        _canTakeStack = false;
        _controlDetection.SetActive(false);
    }

    public void GiveBackControl()
    {
        _canControl = true;
    }

    public void GiveBackControl(float delay)
    {
        // A later TakeAwayControl does not cancel this; when the delay ends, control is turned on
        // anyway.
        StartCoroutine(GiveBackControlDelay(delay));
    }

    private IEnumerator GiveBackControlDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        _canControl = true;
    }

    public void PlayerResetStandTimer()
    {
        _player.ResetStandTimer();
    }

    /// <summary>
    /// Clears both flags but leaves the detection object as it is.
    /// </summary>
    public void PlayerFinishTreatment()
    {
        _canTakeStack = false;
        _canControl = false;
    }

    public void PlayerBoostSwitch(bool isBoostOn)
    {
        _player.PlayerBoostSwitch(isBoostOn);
    }
}

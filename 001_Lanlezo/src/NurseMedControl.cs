using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Nurse that carries medicine stacks. _stackIndex counts the stacks held and _stackList holds
/// their objects.
/// </summary>
public class NurseMedControl : NurseAIControl
{
    private Transform _shelfTarget;
    [SerializeField] private List<GameObject> _stackList = new List<GameObject>();
    private int _maxCount;
    [SerializeField] private int _stackIndex = 0;
    private float _yOffset;
    private bool _canTakeStack;
    [SerializeField] private Transform _stackSlot;
    [SerializeField] private Transform _stackSlotCursor;

    public bool MovingToShelf;

    public Transform ShelfTarget
    {
        set => _shelfTarget = value;
    }

    public List<GameObject> StackList => _stackList;

    /// <summary>
    /// She holds at least one stack.
    /// </summary>
    public bool IsCarryingStack => _stackIndex > 0;

    /// <summary>
    /// She is on a refill trip: carrying kits, or on her way to the shelf.
    /// </summary>
    public bool MakingMainJob => _stackIndex > 0 || MovingToShelf;


    protected override void Start()
    {
        base.Start();
        _navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        _moveableControl = GetComponent<MoveableControl>();
        _movement = GetComponent<Movement>();
        _speedInfo = _speed.Speed(SpeedType.ER_NURSE);
        _stackLimitInfo = _capacity.Capacity(CapacityType.NURSE_MED);
        _animationControl = GetComponent<NurseAnimationControl>();

        //other
        _yOffset = StackPrefabInfo.info.Height / (_stackLimitInfo / StackPrefabInfo.info.AmountPerColumn);
        _maxCount = _stackLimitInfo;
        _gettingPaid.Owner = gameObject;

        SetWorkSpeed(NursesSpecialIncrease());
        StartCoroutine(DelayAddFreeNurse());
    }

    /// <summary>
    /// She is the pharmacy's (DelayAddFreeNurse), never free for the ward's beds.
    /// </summary>
    protected override void AddFreeNurse()
    {
    }

    IEnumerator DelayAddFreeNurse()
    {
        // The 0.5 s delay puts registration after the Start calls of objects enabled in the same
        // frame.
        yield return new WaitForSeconds(0.5f);
        PharmacyManager.Instance.AddFreeMedRefillNurse(this);
    }

    protected override void Update()
    {
        base.Update();
        if (IsIdle && !IsWorking)
            ReturnToPost();
        // The pharmacy sent her to its drug zone: she sets off on a refill trip.
        if (_target != null && _target != _startPos && !MakingMainJob)
            StartCoroutine(Refill(_target.GetComponent<DrugZone>(), _shelfTarget.GetComponent<DrugShelf>()));
    }

    /// <summary>
    /// She walks to the drug zone, takes kits up to her capacity while there is stock, carries them to the
    /// shelf, puts them on it one by one and goes back to her post.
    /// </summary>
    private IEnumerator Refill(DrugZone drugZone, DrugShelf shelf)
    {
        MovingToShelf = true;
        _isMoving = true;
        yield return new WaitUntil(DestinationReached);
        while (_stackIndex < _maxCount && shelf.databaseCurMedAmount.Value > 0)
        {
            drugZone.NurseGetDrug(this);
            yield return new WaitForSeconds(0.3f);
        }
        SetTarget(_shelfTarget);
        yield return new WaitUntil(DestinationReached);
        while (_stackIndex > 0)
        {
            RemoveTopStack(_shelfTarget, shelf.AddDrug);
            yield return new WaitForSeconds(0.15f);
        }
        MovingToShelf = false;
        ReturnToPost();
    }

    public override void ReturnToPost()
    {
        base.ReturnToPost();

        // switch (_occupation)
        // {
        //     case Occupation.NONE: //if there are no patients yet.
        //         transform.position = _movement.TargetPos;
        //         transform.rotation = _movement.TargetPointTrans.rotation;
        //         break;
        //     case Occupation.WAITING: //if nurse work is finished move to waiting point
        //         transform.position = _movement.ExitPos;
        //         transform.rotation = _movement.ExitPointTrans.rotation;
        //         break;
        // }

        _animationControl.ReturnIdle();
    }

    protected override void StopMove()
    {
        base.StopMove();
    }

    public void GetStack(GameObject stackObj)
    {
        // The count rises before the tween starts, so IsCarryingStack is true at once.
        _stackIndex++;

        StartCoroutine(MoveStackObjToPlayer(stackObj, _stackSlot));
    }

    IEnumerator MoveStackObjToPlayer(GameObject stackObj, Transform slot)
    {
        _stackList.Add(stackObj);
        MobileHapticM.Haptic(EHapticType.Light);
        stackObj.transform.SetParent(slot);
        stackObj.GetComponentInChildren<PathCreation.PathCreator>().enabled = true;
        // Layer 0 while moving to the slot; FinishTakeStack switches it to layer 9.
        stackObj.layer = 0;
        yield return new WaitForSeconds(0.05f);
        stackObj.transform.DOLocalMove(new Vector3(0f, _stackSlot.localPosition.y, 0.48f), 0.25f).SetEase(Ease.Linear);
        stackObj.transform.DOLocalRotate(Vector3.zero, 0.25f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// She takes a med kit handed to her in the drug zone.
    /// </summary>
    public void SelfGetDrug(Transform medKit)
    {
        GetStack(medKit.gameObject);
    }

    public void FinishTakeStack(GameObject stackObj)
    {
        MobileHapticM.Haptic(EHapticType.Light);
        stackObj.transform.DOLocalJump(new Vector3(0, 0, 0.28f), 1f, 1, 0.2f);
        Vector3 targetRot = new Vector3(0, UnityEngine.Random.Range(-60, 60), UnityEngine.Random.Range(-20, 20));
        stackObj.transform.DOLocalRotate(targetRot, 0.1f);
        stackObj.layer = 9;
    }

    public void RemoveTopStack(Transform target, System.Action addDrugCallback)
    {
        if (_stackList.Count == 0 || _stackIndex == 0)
            return;
        _stackIndex--;
        // The top stack is the one added last.
        StartCoroutine(MoveStackObjToTarget(_stackList[^1], target, addDrugCallback));
    }

    IEnumerator MoveStackObjToTarget(GameObject stackObj, Transform target, System.Action callback)
    {
        MobileHapticM.Haptic(EHapticType.Light);
        Vector3 pos = new Vector3(0, stackObj.transform.position.y + 5, 0);
        stackObj.transform.parent = target.gameObject.transform;
        // Above world y 15, the stack jumps to local y = world y + 5 under the target, so 17 gives
        // 22. Otherwise it jumps to the target's origin.
        stackObj.transform.DOLocalJump(stackObj.transform.position.y > 15 ? pos : Vector3.zero, 2f, 1, 0.2f);
        stackObj.transform.DOLocalRotate(Vector3.zero, 0.1f);
        yield return new WaitForSeconds(0.05f);
        MobileHapticM.Haptic(EHapticType.Light);
        _stackList.Remove(stackObj);
        // The object is destroyed 0.05 s in, while its 0.2 s jump is still playing. The callback
        // runs 0.05 s later.
        Destroy(stackObj);
        yield return new WaitForSeconds(0.05f);
        callback();
    }
}

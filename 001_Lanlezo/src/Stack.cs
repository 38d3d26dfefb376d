using TMPro;
using UnityEngine;

/// <summary>
/// Base of the stacks that fill with bills: how many bills lie on it (up to MaxCapacity), the money they
/// hold (its stash, shown on its label), the value of one bill, and how long the money has sat there.
/// </summary>
public abstract class Stack : MonoBehaviour
{
    [SerializeField] private int _maxCapacity = 100;
    [SerializeField] protected int _moneyPerBill = 120;
    [SerializeField] protected TMP_Text _stashText;

    protected int _stackCount;
    protected float _stash;
    protected float _sitTimer;
    protected Vector3 _timerPosition;
    protected Quaternion _timerRotation;

    public int MaxCapacity => _maxCapacity;

    protected virtual void Awake()
    {
        SetDefaultTimerLocation();
    }

    /// <summary>
    /// A bill that reached the stack is counted here.
    /// </summary>
    protected abstract void AddToStack(GameObject obj);

    /// <summary>
    /// The sit timer shows on the stack's centre until a stack places it.
    /// </summary>
    protected void SetDefaultTimerLocation()
    {
        _timerPosition = Vector3.zero;
        _timerRotation = Quaternion.identity;
    }

    /// <summary>
    /// One more bill lies on the stack.
    /// </summary>
    protected void FillEmptyStackVisual()
    {
        _stackCount++;
    }
}

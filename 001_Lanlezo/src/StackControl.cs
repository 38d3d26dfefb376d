using UnityEngine;

/// <summary>
/// One slot of a carried stack: its object and the two parents it is moved and turned through.
/// </summary>
public class StackControl : MonoBehaviour
{
    [SerializeField] private Transform _moveParent1;
    [SerializeField] private Transform _moveParent2;

    public GameObject GameObject => gameObject;
    public Transform MoveParent1 => _moveParent1;
    public Transform MoveParent2 => _moveParent2;
}

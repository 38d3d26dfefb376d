using UnityEngine;

/// <summary>
/// A nurse's order in progress: enabled while she is busy with it; its Action, the order's next
/// step, runs once she has finished her walk.
/// </summary>
public class NurseAction : MonoBehaviour
{
    [SerializeField] private Person _person;

    public System.Action Action;

    private void Update()
    {
        if (Action == null || _person.IsWalking) return;
        System.Action next = Action;
        Action = null;
        next();
    }

    public void Abort()
    {
        Action = null;
        enabled = false;
    }
}

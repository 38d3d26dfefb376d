using UnityEngine;

/// <summary>
/// The hospital's unlocks in order, each looked up by its index.
/// </summary>
public class UnlockHolder : MonoBehaviour
{
    [SerializeField] private GameObject[] _unlocks;

    public GameObject GetComponent(int index)
    {
        return _unlocks[index];
    }
}

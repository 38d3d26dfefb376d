/*
 * Holds the transform an arrow points at; SetObject sets it.
 */
using UnityEngine;

public class ArrowObject : MonoBehaviour
{
    private Transform _objPointingAt;
    public Transform ObjPointingAt => _objPointingAt;

    public void SetObject(Transform obj)
    {
        _objPointingAt = obj;
    }
}

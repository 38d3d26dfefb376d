/*
 * Resets the referenced limb object's local scale to one on every axis.
 */
using UnityEngine;

public class MissingLimbAnimControl : MonoBehaviour
{
    [SerializeField]
    private GameObject _realMissingLimb;

    private void EndLimbScale()
    {
        _realMissingLimb.transform.localScale = new Vector3(1f, 1f, 1f);
    }
}

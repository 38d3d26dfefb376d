/*
 * Snaps this object onto the ER bed's slot. TriggerBedReturn starts the return animation.
 * ReturnBed turns the ER bed and its collider back on, marks the bed clean, then hides this
 * object.
 */
using System.Collections;
using System.Collections.Generic;
using Obvious.Soap;
using UnityEngine;

public class AttachBed : MonoBehaviour
{
    [SerializeField] private BedER _bedER;
    [SerializeField] private Animator _anim;

    private void Start()
    {
        StartCoroutine(DelayStart());
    }

    private IEnumerator DelayStart()
    {
        // The slot's pose is copied only after this frame's updates have run.
        yield return new WaitForEndOfFrame();
        
        transform.position = _bedER.ERBedPos.position;
        transform.rotation = _bedER.ERBedPos.rotation;
    }
    
    public void TriggerBedReturn()
    {
        _anim.enabled = true;
        _anim.SetTrigger("ReturnBed");
    }

    public void ReturnBed()
    {
        _bedER.ERBedCollider.SetActive(true);
        _bedER.gameObject.SetActive(true);
        _bedER.PlayBedCleanVFX();
        _bedER.SetBedClean();
        
        gameObject.SetActive(false);
    }

    public void TurnOnRootMotion()
    {
        _anim.applyRootMotion = true;
    }
}

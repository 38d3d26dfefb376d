using System.Collections;
using System.Collections.Generic;

using Agate.MoreMountains.NiceVibrations;
using DG.Tweening;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public partial class PatientControl : MonoBehaviour
{   IEnumerator Start()
    {
        // The agent stays stopped while the patient is moved back to its stored start pose, and
        // resumes only afterwards.
        _navMeshAgent.isStopped = true;
        _dirAmountResetVar.SetValue(_dirAmountVar);

        transform.position = _startedPosVar.Value;
        transform.rotation = _startedRotVar.Value;
        _isBedAssigned.SetValue(false);
        _navMeshAgent.isStopped = false;
        // Running tweens are killed so they cannot move the patient after the reset. `?.` skips
        // tweens never created.
        _tween1?.Kill();
        _tween2?.Kill();
        _lookAtIndicator.transform.position = _lookatIndicatorStartPos.Value;
        _lookAtIndicator.gameObject.SetActive(true);
        _artik.SetActive(true);
        _tatli.SetActive(true);
        _patientVisual.SetActive(true);
        _navMeshAgent.speed = _navmeshsp;
        yield return null;
    }
}

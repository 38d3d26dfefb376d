using System.Collections;
using System.Collections.Generic;
using Obvious.Soap;
using UnityEngine;

public partial class PharmacyUpgradeCheck : MonoBehaviour
{
    IEnumerator Start()
    {
        // Checked once, at the end of the first frame. The left stand hides from _dirAmountVar 2,
        // the right from elevator level 3.
        yield return new WaitForEndOfFrame();
        if (_dirAmountVar.Value >= 2)
        {
            leftElevContainerGO.SetActive(false);
        }
        if (_elevLevelVar.Value >= 3)
        {
            rightElevContainerGO.SetActive(false);
        }
    }
}

using UnityEngine;
using UnityEngine.AI;
using Obvious.Soap;
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;

public partial class NurseExtraControl : MonoBehaviour
{
    IEnumerator Start()
    {
        // Loops for the object's lifetime. The markers are shown only during a lap and hidden
        // again once the end point is reached.
        while (true)
        {
            attackStartPointGO.SetActive(true);
            attackEndPointGO.SetActive(true);

            yield return StartCoroutine(MoveToPoint(attackStartPointGO.transform.position));
            yield return new WaitForSeconds(attackWaitTime);

            // Bekleme süresi boyunca bekledikten sonra tek seferlik hareket et
            yield return StartCoroutine(MoveToPointOnce(attackEndPointGO.transform.position));
            attackStartPointGO.SetActive(false);
            attackEndPointGO.SetActive(false);

            // Waits one extra frame before the next lap.
            yield return null;
        }
    }
}

using UnityEngine;
using UnityEngine.AI;
using Obvious.Soap;
using System.Collections;
using System.Collections.Generic;

public class NurseMedControl : NurseAIControl
{
    IEnumerator Start()
    {
        // Endless lap: walk to the pharmacy start, wait pharmacyWaitTime seconds, walk once to the
        // end, then hide both markers until the next lap.
        while (true)
        {
            pharmacyStartPointGO.SetActive(true);
            pharmacyEndPointGO.SetActive(true);

            yield return StartCoroutine(MoveToPoint(pharmacyStartPointGO.transform.position));
            yield return new WaitForSeconds(pharmacyWaitTime);

            // Bekleme süresi boyunca bekledikten sonra tek seferlik hareket et
            yield return StartCoroutine(MoveToPointOnce(pharmacyEndPointGO.transform.position));
            pharmacyStartPointGO.SetActive(false);
            pharmacyEndPointGO.SetActive(false);

            yield return null;
        }
    }

}

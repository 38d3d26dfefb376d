using UnityEngine;
using UnityEngine.AI;
using Obvious.Soap;
using System.Collections;
using System.Collections.Generic;
using Unity.Mathematics;

public class NurseTransferControl : NurseAIControl
{
    IEnumerator Start()
    {
        while (true)
        {
            // FirstWaitTime Kadar bekleries
            yield return new WaitForSeconds(transferFirstWaitTime);
            // Lap order: start, mid-one start, mid-one end, back through start, then end.
            // transferFirstWaitTime is waited before every lap, not just the first.
            yield return StartCoroutine(MoveToPoint(transferStartPointGO.transform.position));
            yield return new WaitForSeconds(transferWaitTime);

            // Bekleme süresi boyunca bekledikten sonra tek seferlik hareket et
            yield return StartCoroutine(MoveToPointOnce(transferMidOneStartPointGO.transform.position));
            yield return StartCoroutine(MoveToPointOnce(transferMidOneEndPointGO.transform.position));
            // The start marker faces 180° on Y only while the nurse passes back through it, and is
            // reset to 0 before the next lap.
            transferStartPointGO.transform.eulerAngles = new float3(0, 180, 0);
            yield return StartCoroutine(MoveToPointOnce(transferStartPointGO.transform.position));
            yield return StartCoroutine(MoveToPointOnce(transferEndPointGO.transform.position));
            transferStartPointGO.transform.eulerAngles = new float3(0, 0, 0);
            yield return null;
        }
    }

}

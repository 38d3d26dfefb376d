/*
 * While the game is in the hospital state, each frame lowers the health of every reserved bed
 * holding anything by deltaTime, which is one point per second; empty beds keep theirs.
 */
using Obvious.Soap;
using UnityEngine;

public class SurgeryManager : Singleton<SurgeryManager>
{
    void Update()
    {
        if (!GameManager.Instance.IsStateHospital)
        {
            return;
        }

        for (int i = 0; i < BedDropPoint.reservedBeds.Count; ++i)
        {
            if (BedDropPoint.reservedBeds[i]._StackableList.Count > 0)
            {
                BedDropPoint.reservedBeds[i].health -= Time.deltaTime;
            }
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Obvious.Soap;

public class DoctorOffice : MonoBehaviour
{
    [SerializeField]
    [Header("Bindings")]
    private List<Transform> spawnStaffPos;
    [SerializeField]
    private List<GameObject> listNurses;
    
    [SerializeField]
    [Header("Data")]
    private IntVariable curLvStaffAmount;

    [SerializeField]
    private ScriptableListInt staffAmountData;

    private IEnumerator Start()
    {
        // The first spawn waits 0.1 s and uses the current staff level. Later level changes arrive
        // through OnValueChanged.
        yield return new WaitForSeconds(0.1f);
        OnSpawnStaff(curLvStaffAmount.Value);
    }

    private void OnEnable()
    {
        curLvStaffAmount.OnValueChanged += OnSpawnStaff;
    }
    
    private void OnDisable()
    {
        curLvStaffAmount.OnValueChanged -= OnSpawnStaff;
    }

    private void OnSpawnStaff(int amount)
    {
        // Each change stops the earlier run (which would switch off a nurse the new level adds) and starts a new one.
        StopAllCoroutines();
        StartCoroutine(SpawnRoutine(amount));
    }
    
    private IEnumerator SpawnRoutine(int amount)
    {
        var count = listNurses.FindAll(obj => obj.activeSelf).Count;
        
        for (int i = 0; i < listNurses.Count; i++)
        {
            var nurse = listNurses[i];
            // items[amount] is the target number of active nurses, so amount must be a valid index
            // into items.
            bool shouldWork = i < staffAmountData.Value[amount];
            // A nurse already at work stays: count holds her already.
            if (shouldWork && nurse.activeSelf)
                continue;
            
            // count tracks active nurses during the loop. Activation happens only while below the
            // target, and deactivation only while above it.
            if ((shouldWork && count < staffAmountData.Value[amount]) || (!shouldWork && count > staffAmountData.Value[amount]))
            {
                if (shouldWork)
                {
                    // Each activation takes about 13 s (2 + 1 + 10), so nurses appear one at a
                    // time.
                    yield return new WaitForSeconds(2f);
                    // The last nurse to work stands at the first spawn point: with 2 nurses, nurse 0
                    // takes point 1 and nurse 1 point 0.
                    nurse.transform.position = spawnStaffPos[(staffAmountData.Value[amount] - 1) - i].position;
                    nurse.transform.localEulerAngles = spawnStaffPos[(staffAmountData.Value[amount] - 1) - i].localEulerAngles;
                    nurse.SetActive(true);
                    yield return new WaitForSeconds(1f);
                    count++;
                    yield return new WaitForSeconds(10);
                    continue;
                }
                else
                {
                    nurse.SetActive(false);
                    count--;
                }

                continue;
            }
            nurse.SetActive(false);
        }
    }
}

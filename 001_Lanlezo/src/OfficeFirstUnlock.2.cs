using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OfficeFirstUnlock : MonoBehaviour
{
    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.5f);
        // Both unlocks run in parallel as coroutines owned by this object.
        StartCoroutine(FirstDoorUnlock.Instance.c_Unlock());
        StartCoroutine(FirstOfficeUnlock.Instance.c_Unlock());
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RoomUpgradeCheck : MonoBehaviour
{
    IEnumerator Start()
    {
        // Polls once per frame and never gives up while the instance stays null.
        while (GameManager.Instance == null)
        {
            yield return null;
        }
    }
}

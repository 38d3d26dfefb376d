using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeZone : GaugeZone
{
    /// <summary>
    /// Unity runs this Start as a coroutine that waits one frame and then ends.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
    }
}

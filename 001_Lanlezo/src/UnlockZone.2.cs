using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnlockZone : Zone
{
    /// <summary>
    /// Unity runs this Start as a coroutine that waits one frame and then ends.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One WaitForSeconds per duration, made once.
/// </summary>
public static class WaitForSecondsCache
{
    private static readonly Dictionary<float, WaitForSeconds> _waits = new Dictionary<float, WaitForSeconds>();

    public static WaitForSeconds Get(float seconds)
    {
        if (!_waits.TryGetValue(seconds, out WaitForSeconds wait))
            _waits[seconds] = wait = new WaitForSeconds(seconds);
        return wait;
    }
}

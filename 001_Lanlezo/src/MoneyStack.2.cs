using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoneyStack : Stack
{
    IEnumerator Start()
    {
        yield return null;
    }

    IEnumerator CheckUnlock()
    {
        // Nothing happens unless the level manager reports a next map.
        if (!LevelManager.Instance.IsNextMap())
        {
            yield break;
        }
        var lastTarget = TargetStack.Last(gameObject.transform);
        // Both checks happen before the wait and are not repeated after it.
        if (lastTarget == null &&
            !LevelManager.Instance.CurrentEvent.IsLock)
        {
            // Waits ten times DELAY_TIME, so a DELAY_TIME of 0.1 gives one second.
            yield return new WaitForSeconds(DELAY_TIME * 10);
            EventManager.Instance.UnlockEvent();
            LevelManager.Instance.CurrentEvent.PlayUnlockAnimation();
            PlayerGameData.Instance.EventStart();
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrashZone : GaugeZone
{
    /// <summary>
    /// Unity runs this Start as a coroutine that waits one frame and then ends.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
    }

    /// <summary>
    /// What the player carries is thrown away: the med kits in hand go back to the pool.
    /// </summary>
    protected override void PerformGaugeAction()
    {
        foreach (DrugShelf shelf in FindObjectsOfType<DrugShelf>())
        {
            foreach (GameObject medKit in shelf.drugReadyList)
                PoolManager.Instance.ReturnObject(medKit);
            shelf.drugReadyList.Clear();
        }
    }
}

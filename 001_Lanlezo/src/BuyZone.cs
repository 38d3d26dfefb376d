using UnityEngine;

/// <summary>
/// A way to buy the unlock zone it belongs to at once: its cost is zeroed and it unlocks, as the unlock tester does.
/// </summary>
public class BuyZone : MonoBehaviour
{
    public void Buy()
    {
        UnlockZone zone = GetComponentInParent<UnlockZone>(true);
        zone.SetCost(0);
        zone.UnlockObjects();
    }
}

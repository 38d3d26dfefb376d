/*
 * Clicking the attached button buys the first price entry of the unlock zone with the highest
 * cost. If that zone lists no prices, nothing is bought.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapButtonUnlock : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Button>().onClick.AddListener(UnlockMap);
    }

    public void UnlockMap()
    {
        var unlockZone = ZoneManager.Instance.GetMostExpensive();
        var unlockZoneButtons = unlockZone.GetBuyPrices();

        BuyZone bzNeedToBuy = null;

        foreach (var bz in unlockZoneButtons)
        {
            bzNeedToBuy = bz;
            break;
        }

        if (bzNeedToBuy != null)
            bzNeedToBuy.Buy();
    }
}

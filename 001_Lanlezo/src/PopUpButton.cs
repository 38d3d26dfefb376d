using Lanlezo.LaunchOps.Ads;
using UnityEngine;

public class PopUpButton : MonoBehaviour
{
    //Used for extra payment options

    public void RewardButton()
    {
        // Pays only when the ad was watched; the box closes either way.
        AdsHelper.RewardedVideo.Show(ERewardedPlacement.Unknown, watched =>
        {
            if (watched) MainManager.Instance.CurrencySystem.ADDCoins(MainManager.Instance.CurrencySystem.TreatmentReward);
        });
        // Both buttons close the fourth ancestor's first child, so this hierarchy depth must stay
        // fixed.
        MainManager.Instance.PopBox.OpenPop(false, transform.parent.parent.parent.parent.GetChild(0).gameObject);
    }

    public void CloseButton()
    {
        MainManager.Instance.PopBox.OpenPop(false, transform.parent.parent.parent.parent.GetChild(0).gameObject);
    }
}

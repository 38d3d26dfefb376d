using UnityEngine;

/// <summary>
/// The game's ad settings, as the remote config sets them (statics keys IS_INTERVAL, IS_ON, RV_MONEY_INTERVAL,
/// RV_SPEED_INTERVAL): the interstitial's interval in seconds, the pop-ups' in minutes, and which ads are on.
/// </summary>
public class RemoteConfig : ScriptableObject
{
    public float InterTimeout;
    public bool InterAvailable;
    public bool BannerAvailable;
    public GameObject BannerObject;
    public float MoneyPopUpTimeout;
    public bool MoneyPopUpAvailable;
    public float BoostPopUpTimeout;
    public bool BoostPopUpAvailable;
}

using Lanlezo.LaunchOps.Ads;
using UnityEngine;

public class AdUnlocker : MonoBehaviour
{
    [SerializeField] private bool _isBanner = false;
    
    /// <summary>
    /// Switches the ads on when this object first shows (a stage the player reached): the banner, or all the others.
    /// </summary>
    private void Start()
    {
        if (_isBanner)
        {
            AdController.Instance.ActivateBanner();
        }
        else
        {
            AdController.Instance.ActivateAllAd();
        }
    }
}

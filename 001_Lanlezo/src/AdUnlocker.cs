using Lanlezo.LaunchOps.Ads;
using UnityEngine;

public class AdUnlocker : MonoBehaviour
{
    [SerializeField] private bool _isBanner = false;
    
    private void Start()
    {
        
    }
}

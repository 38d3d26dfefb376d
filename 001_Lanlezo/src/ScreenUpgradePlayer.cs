using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenUpgradePlayer : MonoBehaviour
{
    /// <summary>
    /// Scenes and prefabs store these values by field name, so renaming a field drops its assigned
    /// reference unless FormerlySerializedAs is added.
    /// </summary>
    [Header("Bindings")]
    [SerializeField] private GameObject upgradeViewPlayer;
    [SerializeField] private GameObject upgradeViewStaff;
    [SerializeField] private GameObject darkBG;
    [SerializeField] private PageSwiper pageSwiper;
    [SerializeField] private UpgradeViewElement[] staffUpgradeViewElements;
    [SerializeField] private Sprite[] sprLvProgress;

    /// <summary>
    /// Header only labels the Inspector; it changes neither serialization nor field order.
    /// </summary>
    [Header("Data")]
    [SerializeField] private ProgressUpgradeData[] progressData;
    [SerializeField] private UpgradePriceData[] priceData;
    [SerializeField] private UpgradeData[] upgradeData;

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void ShowViewPlayer()
    {
    }

    private void ShowViewStaff()
    {
    }

    private void HideView()
    {
    }

    /// <summary>
    /// Runs only through StartCoroutine; a direct call builds the enumerator and executes nothing.
    /// </summary>
    private IEnumerator ReturnControl()
    {
        // Suspends until the next frame before the coroutine continues.
        yield return null;
    }

    private UpgradeData GetUpgradeData()
    {
        return null;
    }

    private UpgradePriceData GetUpgradePrice()
    {
        return null;
    }

    private ProgressUpgradeData GetProgressData()
    {
        return null;
    }

    private void SetupView()
    {
    }

    private void SetupLevelProgress(UpgradeViewElement view, int level)
    {
    }

    private void SetupPrice(UpgradeViewElement view, List<int> pricesData, int level)
    {
    }

    private void OnClickBuySpeedAds()
    {
    }

    private void OnClickBuySpeedAdsStaff()
    {
    }

    private void OnClickBuyTreatmentSpeedAds()
    {
    }

    private void OnClickBuyTreatmentSpeedAdsStaff()
    {
    }

    private void OnClickBuyEmpAds()
    {
    }

    private void OnClickBuyEmp()
    {
    }

    private void OnClickBuySpeed()
    {
    }

    private void OnClickBuySpeedStaff()
    {
    }

    private void OnClickBuyTreatmentSpeed()
    {
    }

    private void OnClickBuyTreatmentSpeedStaff()
    {
    }

    private void LogUpgradeEvent(UpgradeType upgradeType, UpgradeMethod upgradeMethod, UpgradeSubject upgradeSubject)
    {
    }

    private void RemoveAllListeners()
    {
    }
}

/*
 * Sells upgrade levels for speed, treatment speed and hiring, for the player and for staff, paid
 * with money or with a watched rewarded ad. Enabling the screen takes control from the player and
 * shows the dark background and the player page. SetupView then reads each element's level and
 * price list for the current hospital, draws its progress sprite and price, and rewires its two
 * buttons. Each successful purchase raises the level variable, logs an event and runs SetupView
 * again. Tapping the background hides the screen, and control comes back a frame later.
 */
using System.Collections;
using System.Collections.Generic;
using Lanlezo.LaunchOps.Ads;
using Obvious.Soap;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScreenUpgradePlayer : MonoBehaviour
{
    [Header("Bindings")]
    [SerializeField] private GameObject upgradeViewPlayer;
    [SerializeField] private GameObject upgradeViewStaff;
    [SerializeField] private GameObject darkBG;
    [SerializeField] private PageSwiper pageSwiper;
    /// <summary>
    /// Every element here is set up on each SetupView, whichever page is active; its type and
    /// subject pick its level, prices and handlers.
    /// </summary>
    [SerializeField] private UpgradeViewElement[] staffUpgradeViewElements;
    /// <summary>
    /// Indexed directly by the current level, which reaches the price count at the last level, so a
    /// list of n prices needs n + 1 sprites.
    /// </summary>
    [SerializeField] private Sprite[] sprLvProgress;

    [Header("Data")]
    [SerializeField] private ProgressUpgradeData[] progressData;
    [SerializeField] private UpgradePriceData[] priceData;
    [SerializeField] private UpgradeData[] upgradeData;

    private void OnEnable()
    {
        // The screen covers the game; tapping the dark background closes it.
        PlayerManager.Instance.TakeAwayControl();
        darkBG.SetActive(true);
        ShowViewPlayer();
    }

    private void OnDisable()
    {
        // Drops the listeners SetupView added, so enabling the screen again starts with none.
        RemoveAllListeners();
    }

    private void ShowViewPlayer()
    {
        upgradeViewPlayer.SetActive(true);
        upgradeViewStaff.SetActive(false);
        SetupView();
    }

    private void ShowViewStaff()
    {
        upgradeViewPlayer.SetActive(false);
        upgradeViewStaff.SetActive(true);
        SetupView();
    }

    private void HideView()
    {
        darkBG.SetActive(false);
        pageSwiper.DisableChangePageButtons();
        // Started while this object is still active; the coroutine itself deactivates it after
        // giving control back.
        StartCoroutine(ReturnControl());
    }

    private IEnumerator ReturnControl()
    {
        // Suspends until the next frame before the coroutine continues, so the closing tap moves
        // nothing.
        yield return null;
        PlayerManager.Instance.GiveBackControl();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// One entry per hospital: scene 1 is the first hospital (scene 0 starts the game).
    /// </summary>
    private int HospitalIndex => SceneManager.GetActiveScene().buildIndex - 1;

    private UpgradeData GetUpgradeData()
    {
        // With build index 2, the second entry is used.
        return upgradeData[HospitalIndex];
    }

    private UpgradePriceData GetUpgradePrice()
    {
        return priceData[HospitalIndex];
    }

    private ProgressUpgradeData GetProgressData()
    {
        return progressData[HospitalIndex];
    }

    /// <summary>
    /// The level an element shows and the prices of its levels, by its type and subject.
    /// </summary>
    private (IntVariable level, ScriptableListInt prices) GetLevel(UpgradeType type, UpgradeSubject subject)
    {
        ProgressUpgradeData progress = GetProgressData();
        UpgradePriceData price = GetUpgradePrice();
        bool staff = subject == UpgradeSubject.Staff;
        // Any type other than Speed or TreatmentSpeed falls to the hiring level and prices, which
        // exist only for staff, whatever the subject.
        return type switch
        {
            UpgradeType.Speed => staff ? (progress.curLvSpeedStaff, price.spdPriceStaff) : (progress.curLvSpeed, price.spdPrice),
            UpgradeType.TreatmentSpeed => staff ? (progress.curLvTreatmentSpeedStaff, price.treatmentSpeedPriceStaff)
                : (progress.curLvTreatmentSpeed, price.treatmentSpeedPrice),
            _ => (progress.curLvEmployStaff, price.employPriceStaff)
        };
    }

    private UnityAction GetBuyAction(UpgradeViewElement view, UpgradeMethod method)
    {
        bool staff = view.upgradeSubject == UpgradeSubject.Staff, ads = method == UpgradeMethod.Ads;
        // Picks one of ten parameterless handlers, since UnityAction takes no arguments; Employ
        // and any other type fall to the hiring pair.
        return view.type switch
        {
            UpgradeType.Speed when staff => ads ? OnClickBuySpeedAdsStaff : OnClickBuySpeedStaff,
            UpgradeType.Speed => ads ? OnClickBuySpeedAds : OnClickBuySpeed,
            UpgradeType.TreatmentSpeed when staff => ads ? OnClickBuyTreatmentSpeedAdsStaff : OnClickBuyTreatmentSpeedStaff,
            UpgradeType.TreatmentSpeed => ads ? OnClickBuyTreatmentSpeedAds : OnClickBuyTreatmentSpeed,
            _ => ads ? OnClickBuyEmpAds : OnClickBuyEmp
        };
    }

    /// <summary>
    /// Buys the next level: with money, only when it covers the price; with an ad, once it was
    /// watched. At the last level nothing is sold.
    /// </summary>
    private void Buy(UpgradeType type, UpgradeSubject subject, UpgradeMethod method)
    {
        var (level, prices) = GetLevel(type, subject);
        // A level equal to the price count is the last one; with three prices, levels run 0 to 3,
        // and prices[2] is paid to go from 2 to 3.
        if (level.Value >= prices.Value.Count)
            return;
        // A zero from DecreaseMoney counts as a refused payment; ads skip this check because
        // BuyWithAds calls here only after a watched video.
        if (method == UpgradeMethod.Money && PlayerManager.Instance.DecreaseMoney(prices.Value[level.Value]) == 0)
            return;
        // Raising the variable in the progress asset is the purchase itself; SetupView then
        // redraws from it.
        level.Value++;
        LogUpgradeEvent(type, method, subject);
        SetupView();
    }

    private void BuyWithAds(UpgradeType type, UpgradeSubject subject)
    {
        // Staff upgrades use the nurse placement and player upgrades the speed placement, whatever
        // the upgrade type.
        var placement = subject == UpgradeSubject.Staff ? ERewardedPlacement.NurseUpgrade : ERewardedPlacement.SpeedBoost;
        // The callback can run later; Buy reads the level and prices again at that point, so
        // nothing is bought if the max was reached meanwhile.
        AdsHelper.RewardedVideo.Show(placement, watched =>
        {
            if (watched)
                Buy(type, subject, UpgradeMethod.Ads);
        });
    }

    private void SetupView()
    {
        // Clearing first keeps each button to one listener, since this runs after every purchase
        // and page change.
        RemoveAllListeners();
        darkBG.GetComponent<Button>().onClick.AddListener(HideView);
        foreach (UpgradeViewElement view in staffUpgradeViewElements)
        {
            var (level, prices) = GetLevel(view.type, view.upgradeSubject);
            SetupLevelProgress(view, level.Value);
            SetupPrice(view, prices.Value.list, level.Value);
            view.btnClick.onClick.AddListener(GetBuyAction(view, UpgradeMethod.Money));
            view.btnUseTicket.onClick.AddListener(GetBuyAction(view, UpgradeMethod.Ads));
        }
    }

    private void SetupLevelProgress(UpgradeViewElement view, int level)
    {
        view.imgProgress.sprite = sprLvProgress[level];
    }

    private void SetupPrice(UpgradeViewElement view, List<int> pricesData, int level)
    {
        // Past the last price the upgrade is at its last level.
        bool isMax = level >= pricesData.Count;
        view.txtPrice.text = isMax ? "MAX" : pricesData[level].ToString();
        view.btnClick.interactable = !isMax;
        view.btnUseTicket.interactable = !isMax;
    }

    private void OnClickBuySpeedAds()
    {
        BuyWithAds(UpgradeType.Speed, UpgradeSubject.Player);
    }

    private void OnClickBuySpeedAdsStaff()
    {
        BuyWithAds(UpgradeType.Speed, UpgradeSubject.Staff);
    }

    private void OnClickBuyTreatmentSpeedAds()
    {
        BuyWithAds(UpgradeType.TreatmentSpeed, UpgradeSubject.Player);
    }

    private void OnClickBuyTreatmentSpeedAdsStaff()
    {
        BuyWithAds(UpgradeType.TreatmentSpeed, UpgradeSubject.Staff);
    }

    private void OnClickBuyEmpAds()
    {
        // Hiring exists only for staff, so both of its handlers pass the staff subject.
        BuyWithAds(UpgradeType.Employ, UpgradeSubject.Staff);
    }

    private void OnClickBuyEmp()
    {
        Buy(UpgradeType.Employ, UpgradeSubject.Staff, UpgradeMethod.Money);
    }

    private void OnClickBuySpeed()
    {
        Buy(UpgradeType.Speed, UpgradeSubject.Player, UpgradeMethod.Money);
    }

    private void OnClickBuySpeedStaff()
    {
        Buy(UpgradeType.Speed, UpgradeSubject.Staff, UpgradeMethod.Money);
    }

    private void OnClickBuyTreatmentSpeed()
    {
        Buy(UpgradeType.TreatmentSpeed, UpgradeSubject.Player, UpgradeMethod.Money);
    }

    private void OnClickBuyTreatmentSpeedStaff()
    {
        Buy(UpgradeType.TreatmentSpeed, UpgradeSubject.Staff, UpgradeMethod.Money);
    }

    private void LogUpgradeEvent(UpgradeType upgradeType, UpgradeMethod upgradeMethod, UpgradeSubject upgradeSubject)
    {
        // Builds names from the enum values, for example Upgrade_Staff_Speed_Ads.
        this.LogEvent($"Upgrade_{upgradeSubject}_{upgradeType}_{upgradeMethod}");
    }

    private void RemoveAllListeners()
    {
        darkBG.GetComponent<Button>().onClick.RemoveAllListeners();
        foreach (UpgradeViewElement view in staffUpgradeViewElements)
        {
            view.btnClick.onClick.RemoveAllListeners();
            view.btnUseTicket.onClick.RemoveAllListeners();
        }
    }
}

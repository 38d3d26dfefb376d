/*
 * UI references for one upgrade entry: its type and subject, a progress image, money and ad price
 * texts, and ticket and click buttons.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TextMeshPro = TMPro.TextMeshProUGUI;

[System.Serializable]
public class UpgradeViewElement
{
    public UpgradeType    type;
    public UpgradeSubject upgradeSubject;
    public Image          imgProgress;
    public TextMeshPro    txtPrice;
    public TextMeshPro    txtPriceAds;
    public Button         btnUseTicket;
    public Button              btnClick;
}

using System.Collections;
using UnityEngine;

/// <summary>
/// A pop-up that offers a reward (money or a speed boost) for a rewarded ad. Picked, it shows for a while and goes
/// by itself unless opened; opened, its window offers the ad until it is closed. A pop-up zone shows one whose
/// condition matches the stored one (DAILY when none is stored).
/// </summary>
public class PopUpReward : MonoBehaviour
{
    public const string POPUP_CONDITION = "PopUpCondition";

    public enum PopUpCondition
    {
        DAILY
    }

    [SerializeField] private PopUpType _type;
    [SerializeField] private int _amount;
    [SerializeField] private float _afterEffectDuration;
    [SerializeField] private PopUpCondition _condition;
    [SerializeField] private GameObject _window;
    [SerializeField] private float _showTime;

    public PopUpType Type => _type;
    public int Amount => _amount;
    public float AfterEffectDuration => _afterEffectDuration;
    public PopUpCondition Condition => _condition;

    public void PickPopUp()
    {
        gameObject.SetActive(true);
        StartCoroutine(nameof(RemovePopUp));
    }

    public IEnumerator RemovePopUp()
    {
        yield return new WaitForSeconds(_showTime);
        AdController.Instance.ClosePopUp();
    }

    public void OpenPopUp()
    {
        StopCoroutine(nameof(RemovePopUp));
        _window.SetActive(true);
    }

    public void ClosePopUp()
    {
        _window.SetActive(false);
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}

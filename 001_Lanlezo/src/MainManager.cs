using System;
using UnityEngine;

/// <summary>
/// Holds the player's boost pills, coins and pop-up boxes.
/// </summary>
public class MainManager : Singleton<MainManager>
{
    [Serializable]
    public class Pills
    {
        [SerializeField] private int _pillCount;

        public int GetPillCount()
        {
            return _pillCount;
        }

        public void SetPillCount(int count)
        {
            _pillCount = count;
        }
    }

    [SerializeField] private Pills _pillCounter = new Pills();

    public Pills PillCounter => _pillCounter;

    /// <summary>
    /// The player's coins: what a treatment pays, and paying them in.
    /// </summary>
    [Serializable]
    public class Currency
    {
        [SerializeField] private int _treatmentReward;

        public int TreatmentReward => _treatmentReward;

        public void ADDCoins(int amount)
        {
            PlayerManager.Instance.IncreaseMoney(amount);
        }
    }

    /// <summary>
    /// Opens and closes a pop-up box.
    /// </summary>
    public class PopUpBox
    {
        public void OpenPop(bool isOpen, GameObject pop)
        {
            pop.SetActive(isOpen);
        }
    }

    [SerializeField] private Currency _currencySystem = new Currency();
    private readonly PopUpBox _popBox = new PopUpBox();

    public Currency CurrencySystem => _currencySystem;
    public PopUpBox PopBox => _popBox;
}

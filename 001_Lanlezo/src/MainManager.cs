using System;
using UnityEngine;

/// <summary>
/// Holds the player's boost pills, the treatment drugs in stock, the coins a treatment pays and pop-up boxes.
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

    /// <summary>
    /// Which of the ten treatment drugs are in stock: a stocked drug pays its reward in place of the
    /// treatment's.
    /// </summary>
    [Serializable]
    public class Inventory
    {
        public bool[] _currentDrugs = new bool[10];
    }

    [Serializable]
    public class Drug
    {
        public GameObject Prefab;
        public int Reward;
    }

    /// <summary>
    /// Coins paid for a treatment go to the player's money.
    /// </summary>
    [Serializable]
    public class Currency
    {
        public int TreatmentReward;

        public void ADDCoins(int coins)
        {
            PlayerManager.Instance.IncreaseMoney(coins);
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

    [SerializeField] private Pills _pillCounter = new Pills();
    [SerializeField] private Inventory _inventoryDrug = new Inventory();
    [SerializeField] private Drug[] _drugTypes = new Drug[10];
    [SerializeField] private Currency _currencySystem = new Currency();

    public Pills PillCounter => _pillCounter;
    public Inventory InventoryDrug => _inventoryDrug;
    public Drug[] DrugTypes => _drugTypes;
    public Currency CurrencySystem => _currencySystem;
    public PatientManager PatientManager => PatientManager.Instance;
    public PopUpBox PopBox { get; } = new PopUpBox();
}

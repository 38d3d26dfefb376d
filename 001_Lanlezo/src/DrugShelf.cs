using System.Collections.Generic;
using Obvious.Soap;
using UnityEngine;

/// <summary>
/// A pharmacy shelf. Med kits made in the drug zone queue here (remoteControlDrugList) and go into the
/// player's hands (drugReadyList); delivered, each goes on the shelf as a drug box (DrugLeft rises). A
/// sold drug leaves the shelf and pays its price into the pharmacy's money stack.
/// </summary>
public class DrugShelf : MonoBehaviour
{
    [SerializeField] private IntVariable _drugLeft;
    [SerializeField] private IntVariable _curMedAmount;
    [SerializeField] private Transform[] _boxSlots;
    [SerializeField] private int _drugPrice = 30;

    public MoneyStack StackPharmacy;
    public Queue<GameObject> remoteControlDrugList = new Queue<GameObject>();
    public LinkedList<GameObject> drugReadyList = new LinkedList<GameObject>();
    public List<GameObject> drugBoxList = new List<GameObject>();

    public IntVariable DrugLeft => _drugLeft;
    public IntVariable databaseCurMedAmount => _curMedAmount;
    public int Capacity => Mathf.Min(_boxSlots.Length, PharmacyManager.Instance.DrugUpgrade);

    private void Update()
    {
        // A made kit is handed to the player, who carries it to the shelf.
        while (remoteControlDrugList.Count > 0)
        {
            GameObject medKit = remoteControlDrugList.Dequeue();
            medKit.transform.SetParent(PlayerManager.Instance.PlayerTransform);
            medKit.transform.localPosition = new Vector3(0, 1 + 0.3f * drugReadyList.Count, 0.5f);
            drugReadyList.AddLast(medKit);
        }
    }

    /// <summary>
    /// The first kit the player carries goes onto the shelf, while there is room.
    /// </summary>
    public void DeliverDrug()
    {
        if (drugBoxList.Count >= Capacity)
            return;
        GameObject medKit = drugReadyList.First.Value;
        drugReadyList.RemoveFirst();
        PoolManager.Instance.ReturnObject(medKit);
        AddDrug();
    }

    /// <summary>
    /// A delivered kit goes on the shelf as a drug box in the next slot.
    /// </summary>
    public void AddDrug()
    {
        drugBoxList.Add(GetDrugBox(drugBoxList.Count, _boxSlots[drugBoxList.Count]));
        _drugLeft.Value++;
        AudioManager.Instance.PlayOneShotSFX(SFX.DRUGSHELF_FILL);
    }

    public void SellDrug()
    {
        GameObject box = drugBoxList[^1];
        drugBoxList.RemoveAt(drugBoxList.Count - 1);
        PoolManager.Instance.ReturnObject(box);
        _drugLeft.Value--;
        StackPharmacy.ProduceMoney(Mathf.RoundToInt(_drugPrice * PharmacyManager.Instance.SellDrugUpgrade), transform);
    }

    /// <summary>
    /// A drug box from the pool, at the given place.
    /// </summary>
    public GameObject GetDrugBox(int index, Transform parent)
    {
        GameObject box = PoolManager.Instance.GetObject(PoolID.MedBox);
        box.transform.SetParent(parent);
        box.transform.localPosition = Vector3.up * 0.3f * index;
        return box;
    }
}

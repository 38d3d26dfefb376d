using System.Collections.Generic;
using Obvious.Soap;
using TMPro;
using UnityEngine;

public class RoomUpgradeView : MonoBehaviour
{
    [SerializeField] private List<RoomSlotView> _slots;
    [SerializeField] private TextMeshProUGUI _lvlText;
    [SerializeField] private BoolVariable _upgradeEnabled;
    /// <summary>
    /// Each selected layer sets one bit of the mask, so selecting layers 3 and 5 gives the value
    /// 40.
    /// </summary>
    [SerializeField] private LayerMask _layersToHide;
    private RoomUpgradeCheck _curRoomToUpgrade;
    /// <summary>
    /// The trailing space keeps appended text apart from the word, so adding 3 reads "LEVEL 3".
    /// </summary>
    private const string _lvlWord = "LEVEL ";
    private UpgradeLevelData _levelData;

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void SetLvl(int lvl)
    {
    }

    private void Show(RoomUpgradeCheck roomUpgradeCheck)
    {
    }

    private void Hide()
    {
    }

    private void HideLayers()
    {
    }

    private void ShowLayers()
    {
    }

    private void OnSlotPreview(int visualIndex)
    {
    }

    private void OnSlotClick(int visualIndex, Vector3 pos)
    {
    }

    private void DoSlotClickActions(int visualIndex)
    {
    }

    public void OnCloseButtonClick()
    {
    }

    private void InitSlotsData(int level)
    {
    }
}

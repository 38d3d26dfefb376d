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
        // Room upgrades are a feature the settings can turn off.
        gameObject.SetActive(_upgradeEnabled.Value);
        Hide();
    }

    private void OnEnable()
    {
        RoomUpgradeCheck.OnUpgradeOpened += Show;
    }

    private void OnDisable()
    {
        RoomUpgradeCheck.OnUpgradeOpened -= Show;
    }

    private void SetLvl(int lvl)
    {
        // Levels show one-based, so level 0 reads "LEVEL 1".
        _lvlText.text = _lvlWord + (lvl + 1);
    }

    private void Show(RoomUpgradeCheck roomUpgradeCheck)
    {
        // A room at its last level has nothing more to show.
        if (roomUpgradeCheck.IsMaxLevel)
            return;
        _curRoomToUpgrade = roomUpgradeCheck;
        _lvlText.gameObject.SetActive(true);
        SetLvl(roomUpgradeCheck.Level);
        InitSlotsData(roomUpgradeCheck.Level);
        HideLayers();
    }

    private void Hide()
    {
        _curRoomToUpgrade = null;
        _lvlText.gameObject.SetActive(false);
        foreach (RoomSlotView slot in _slots)
            slot.gameObject.SetActive(false);
        ShowLayers();
    }

    private void HideLayers()
    {
        Camera.main.cullingMask &= ~_layersToHide;
    }

    private void ShowLayers()
    {
        Camera.main.cullingMask |= _layersToHide;
    }

    private void OnSlotPreview(int visualIndex)
    {
        Tweens.RoomUpgradeIconPunchScale(_slots[visualIndex].Icon.transform);
    }

    private void OnSlotClick(int visualIndex, Vector3 pos)
    {
        // The option is bought only when the money covers its price.
        if (PlayerManager.Instance.DecreaseMoney(_levelData.listOptions[visualIndex].price) == 0)
            return;
        DoSlotClickActions(visualIndex);
    }

    private void DoSlotClickActions(int visualIndex)
    {
        // The room takes the next level with a punch; the view moves on to that level's options, or
        // closes after the last.
        RoomUpgradeCheck room = _curRoomToUpgrade;
        Tweens.RoomUpgradeIconPunchScale(_slots[visualIndex].Icon.transform);
        Tweens.RoomUpgradeMeshPunchScale(room.transform);
        room.LevelUp();
        Hide();
        Show(room);
    }

    public void OnCloseButtonClick()
    {
        Hide();
    }

    private void InitSlotsData(int level)
    {
        _levelData = _curRoomToUpgrade.UpgradeData.GetUpgradeLevelData(level);
        for (int i = 0; i < _slots.Count; i++)
        {
            bool hasOption = i < _levelData.listOptions.Count;
            _slots[i].gameObject.SetActive(hasOption);
            if (hasOption)
                _slots[i].Init(i, _levelData.listOptions[i], OnSlotPreview, OnSlotClick);
        }
    }
}

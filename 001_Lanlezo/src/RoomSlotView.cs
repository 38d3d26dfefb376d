using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One option of a room's level in the room upgrade view: its icon and price. A touch on it
/// previews it; a click buys it.
/// </summary>
public class RoomSlotView : MonoBehaviour, IPointerEnterHandler
{
    [SerializeField] private Image _icon;
    [SerializeField] private TextMeshProUGUI _priceText;
    [SerializeField] private Button _button;
    private int _visualIndex;
    private Action<int> _onPreview;

    public Image Icon => _icon;

    public void Init(int visualIndex, OptionData option, Action<int> onPreview, Action<int, Vector3> onClick)
    {
        _visualIndex = visualIndex;
        _icon.sprite = option.icon;
        _priceText.text = option.price.ToString();
        _onPreview = onPreview;
        _button.onClick.RemoveAllListeners();
        _button.onClick.AddListener(() => onClick(visualIndex, transform.position));
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        _onPreview(_visualIndex);
    }
}

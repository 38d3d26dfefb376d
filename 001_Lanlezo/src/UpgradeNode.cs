using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeNode : MonoBehaviour
{
    [SerializeField] private Image _nodeIcon;
    [SerializeField] private SerializableDictionary<NodeType, Sprite[]> _nodeIcons;
    [SerializeField] private SerializableDictionary<Image, Sprite[]> _nodeBackgrounds;
    [SerializeField] private Image _imgBg0;
    [SerializeField] private Image _imgBg1;
    [SerializeField] private Image _imgBg2;
    [SerializeField] private Image _imgUp;
    [SerializeField] private Sprite _imgUpToggle;
    [SerializeField] private Image _imgBgAlpha;
    /// <summary>
    /// Range only limits the Inspector slider to 0–1; values assigned from code are not clamped.
    /// </summary>
    [SerializeField, Range(0f, 1f)] private float _targetImgBgAlpha;
    [SerializeField] private Image _imgTick;
    [SerializeField] 
    private TMP_Text _levelText;
    [SerializeField] 
    private TMP_Text _valueText;
    [SerializeField] 
    private TMP_Text _infoText;
    [SerializeField] private Color _colorOn;
    
    /// <summary>
    /// Read-only; each read returns this component's own gameObject.
    /// </summary>
    public GameObject GameObject => gameObject;

    private NodeData _nodeData;
    private bool _isBought;

    public NodeType NodeType => _nodeData.nodeType;
    /// <summary>
    /// The node's value counts only once it is bought.
    /// </summary>
    public float BonusValue => _isBought ? _nodeData.nodeValue : 0f;

    /// <summary>
    /// Shown one-based, e.g. level 0 of 5 nodes reads "1/5", and a value of 0.1 reads "+10%".
    /// </summary>
    public void Init(int level, NodeData nodeData, int nodesCount)
    {
        _nodeData = nodeData;
        _nodeIcon.sprite = _nodeIcons[nodeData.nodeType][0];
        _levelText.SetText($"{level + 1}/{nodesCount}");
        _valueText.SetText($"+{Mathf.RoundToInt(nodeData.nodeValue * 100)}%");
        _infoText.SetText(nodeData.nodeType.ToString());
        _imgTick.gameObject.SetActive(false);
    }

    /// <summary>
    /// The node is bought: its icon and backgrounds take their second sprite, the arrow its toggled
    /// one, and the tick shows.
    /// </summary>
    public void Toggle(NodeType nodeType)
    {
        _isBought = true;
        _nodeIcon.sprite = _nodeIcons[nodeType][1];
        foreach (var background in _nodeBackgrounds)
            background.Key.sprite = background.Value[1];
        _imgUp.sprite = _imgUpToggle;
        _imgBgAlpha.color = new Color(1f, 1f, 1f, _targetImgBgAlpha);
        _levelText.color = _colorOn;
        _imgTick.gameObject.SetActive(true);
    }

    /// <summary>
    /// The extra node on top of the tree has no level or value of its own.
    /// </summary>
    public void InitFirstNode()
    {
        _levelText.gameObject.SetActive(false);
        _valueText.gameObject.SetActive(false);
    }
}

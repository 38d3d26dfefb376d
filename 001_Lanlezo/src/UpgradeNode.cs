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


    public void Init(int level, NodeData nodeData, int nodesCount)
    {
    }

    public void Toggle(NodeType nodeType)
    {
    }

    public void InitFirstNode()
    {
    }
}

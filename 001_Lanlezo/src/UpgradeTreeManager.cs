/*
 * Runs a linear upgrade tree in a scrolling UI panel, where the player buys nodes in order with
 * money. The move-speed, treatment-speed and income multipliers are sums of node bonuses. Progress
 * is saved as the count of bought nodes. Show reads that count, rebuilds every node view from the
 * asset's data, slides the panel in and recomputes the multipliers and cost texts. Button
 * listeners are added in Show and all removed in Hide, so the two must alternate. A tutorial
 * overlay appears until the first purchase, which sets a saved flag.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeTreeManager : Singleton<UpgradeTreeManager>
{
    [SerializeField] private UpgradeTreeScriptable _upgradeTreeValue;

    /// <summary>
    /// PlayerPrefs key holding _currentNode. A missing key reads as 0, meaning nothing is bought.
    /// </summary>
    private const string UPGRADE_KEY = "Node";
    /// <summary>
    /// PlayerPrefs key set to 1 by the first purchase; ResetTree sets it back to 0.
    /// </summary>
    private const string FIRST_TIME_UPGRADE_KEY = "UpgradeButton";

    /// <summary>
    /// Index of the next node to buy, and so also the count of bought nodes. It equals Nodes.Count
    /// once every node is bought.
    /// </summary>
    [Min(0)]
    private int _currentNode = 0;

    /// <summary>
    /// Node views in data order, where index i shows Nodes[i]; rebuilt by each Show.
    /// </summary>
    private List<UpgradeNode> _upgradeTreeNodes;
    private UpgradeNode _upgradeTreeFirstNode;

    private float _moveSpeedMultiplier;
    public float MoveSpeedMultiplier => _moveSpeedMultiplier;

    private float _treatmentSpeedMultiplier;
    public float TreatmentSpeedMultiplier => _treatmentSpeedMultiplier;

    private float _incomeMultiplier;
    public float IncomeMultiplier => _incomeMultiplier;

    private void PrintBonusValues()
    {
        Debug.Log("MoveSpeedMultiplier: " + _moveSpeedMultiplier);
        Debug.Log("TreatmentSpeedMultiplier: " + _treatmentSpeedMultiplier);
        Debug.Log("IncomeMultiplier: " + _incomeMultiplier);
    }

    /// <summary>
    /// The one panel tween in flight. Each new move kills it first, so two tweens never drive the
    /// panel at once.
    /// </summary>
    private Tween _tween;

    [SerializeField] private RectTransform _treeRect;
    [SerializeField] private RectTransform _scrollingPanel;
    [SerializeField] private RectTransform _scrollMask;
    /// <summary>
    /// Subtracted from the y of each snap target in SnapToElement.
    /// </summary>
    [SerializeField] private float _snapOffset = 10f;

    [SerializeField] private GameObject _buttonShow;
    [SerializeField] private Button _buttonClose;
    [SerializeField] private Button _buttonUpgrade;

    [SerializeField] private GameObject _nodePrefab;
    [SerializeField] private RectTransform _container;

    [SerializeField] private TMPro.TMP_Text _nodeCostText;
    [SerializeField] private TMPro.TMP_Text _nodePriceText;
    [SerializeField] private TMPro.TMP_Text _nodeSlashText;
    [SerializeField] private TMPro.TMP_Text _nodeLevelText;

    [SerializeField] private Color _colorGreen;
    [SerializeField] private Color _colorRed;
    [SerializeField] private ParticleSystem _ToggleVFX;
    [SerializeField] private GameObject _BGdark1;
    [SerializeField] private GameObject _BGdark2;

    protected override void Awake()
    {
        base.Awake();
        // Node spacing and left padding come from the asset, not from the layout group's own
        // settings.
        _container.GetComponent<VerticalLayoutGroup>().spacing = _upgradeTreeValue.VerticalSpace;
        _container.GetComponent<VerticalLayoutGroup>().padding.left = _upgradeTreeValue.HorizontalSpace;

        // Start y of the panel comes from the asset; Show later slides the panel to y 0.
        _scrollingPanel.anchoredPosition = new Vector2(_scrollingPanel.anchoredPosition.x, _upgradeTreeValue.PanelPosY);

        // Zeroes the node bonuses and hides the panel, leaving only the show button visible.
        EnableUpgradeTreeFeature();
    }

    public void Show()
    {
        // Each Show starts from the saved node, the next one to buy.
        _currentNode = PlayerPrefs.GetInt(UPGRADE_KEY, 0);

        // UpdateBonusValues reads _upgradeTreeNodes, so the views must be built first.
        InitUpgradeTreeView();

        if (_tween != null)
            _tween.Kill();
        _tween = _scrollingPanel.DOAnchorPos(GetScrollTargetPosition(), _upgradeTreeValue.Speed).SetEase(_upgradeTreeValue.MovingUpAnimationCurve);

        UpdateBonusValues(_currentNode, NodeType.MoveSpeed);

        _ToggleVFX.Play();
        _buttonShow.SetActive(false);
        gameObject.SetActive(true);

        // Hide removes every listener, so a Show that follows a Hide leaves one of each.
        _buttonClose.onClick.AddListener(OnCloseButtonClick);
        _buttonUpgrade.onClick.AddListener(OnUpgradeButtonClick);

        // Call order matters: the second call turns the close button's pulse off again. In the
        // tutorial both dark backgrounds show, but only the upgrade button pulses.
        CheckFirstTimeEnabled(_BGdark1, _buttonClose.gameObject);
        CheckFirstTimeEnabled(_BGdark2, _buttonUpgrade.gameObject, true);
    }

    private void CheckFirstTimeEnabled(GameObject background, GameObject buttonToAnim, bool doHideButtonClose = false)
    {
        // The tutorial applies only when the flag is unset and no node is saved as bought.
        // Otherwise the background is hidden, and the pulse flags stay as Hide left them.
        if (!GetBoolFirstTime(FIRST_TIME_UPGRADE_KEY) && _currentNode == 0)
        {
            background.SetActive(true);
            buttonToAnim.GetComponentInChildren<Zoom>()._canZoom = true;

            if (doHideButtonClose)
            {
                _buttonClose.gameObject.GetComponentInChildren<Zoom>()._canZoom = false;
            }
        }
        else
        {
            background.SetActive(false);
        }
    }

    [ContextMenu(nameof(EnableUpgradeTreeFeature))]
    public void EnableUpgradeTreeFeature()
    {
        InitUpgradeData();
        Hide();
    }

    private void InitUpgradeData()
    {
        // Writes to the node entries held by _upgradeTreeValue itself, not to clones, so all three
        // bonus fields start at 0 on every Awake.
        for (int i = 0; i < _upgradeTreeValue.Nodes.Count; i++)
        {
            _upgradeTreeValue.Nodes[i].Bonus0 = 0;
            _upgradeTreeValue.Nodes[i].Bonus1 = 0;
            _upgradeTreeValue.Nodes[i].Bonus2 = 0;
        }
    }

    private void InitUpgradeTreeView()
    {
        // The nodes an earlier Show made go, so the tree shows each node once.
        foreach (Transform shownNode in _container)
            Destroy(shownNode.gameObject);

        _upgradeTreeNodes = new List<UpgradeNode>();
        // The per-node views get entries made by Clone(); the extra top node gets the asset's
        // entry itself.
        List<NodeData> nodeClones = _upgradeTreeValue.Nodes.Select(x => x.Clone()).ToList();

        // Instantiate first Node
        var instantiatesNode = Instantiate(_nodePrefab, _container);

        // Extra node at the top of the container, initialised from the node at _currentNode (the
        // last one once all are bought). OnUpgradeButtonClick pulses it after the last purchase.
        int firstNode = Mathf.Min(_currentNode, _upgradeTreeValue.Nodes.Count - 1);
        // With 5 nodes and _currentNode 5, firstNode is 4. With _currentNode 2, it is 2.
        _upgradeTreeFirstNode = instantiatesNode.GetComponent<UpgradeNode>();
        _upgradeTreeFirstNode.Init(firstNode, _upgradeTreeValue.Nodes[firstNode], _upgradeTreeValue.Nodes.Count);
        _upgradeTreeFirstNode.InitFirstNode();

        // Index
        int index = 0;

        // Instantiate remaining upgrading nodes
        foreach (var node in nodeClones)
        {
            GameObject instantiatedNode = Instantiate(_nodePrefab, _container);

            _upgradeTreeNodes.Add(instantiatedNode.GetComponent<UpgradeNode>());
            _upgradeTreeNodes[index].Init(index, node, nodeClones.Count);
            // The nodes bought before are shown bought.
            if (index < _currentNode)
                _upgradeTreeNodes[index].Toggle(node.NodeType);

            // Moves each new view right after the extra node, so later nodes sit above earlier
            // ones. From an empty container with nodes 0, 1 and 2, the order ends as extra, 2, 1,
            // 0.
            _upgradeTreeNodes[index].transform.SetSiblingIndex(1);

            index++;
        }
    }

    private void UpdateBonusValues(int index, NodeType nodeType)
    {
        // Each multiplier sums BonusValue over the first index views of that type, counted within
        // the type, not over the first index nodes overall. With index 2 and types MoveSpeed,
        // Income, MoveSpeed, move speed sums nodes 0 and 2 and income sums node 1.
        _moveSpeedMultiplier = _upgradeTreeNodes.Where(x => x.NodeType == NodeType.MoveSpeed).Take(index).Sum(x => x.BonusValue);
        _treatmentSpeedMultiplier = _upgradeTreeNodes.Where(x => x.NodeType == NodeType.TreatmentSpeed).Take(index).Sum(x => x.BonusValue);
        _incomeMultiplier = _upgradeTreeNodes.Where(x => x.NodeType == NodeType.Income).Take(index).Sum(x => x.BonusValue);

        PrintBonusValues();

        UpdateTexts();
    }

    private void UpdateTexts()
    {
        // When every node is bought, the price, slash and level texts are hidden, and the button
        // and cost text are left as they were.
        if (_currentNode >= _upgradeTreeValue.Nodes.Count)
        {
            _nodePriceText.gameObject.SetActive(false);
            _nodeSlashText.gameObject.SetActive(false);
            _nodeLevelText.gameObject.SetActive(false);
            return;
        }

        var formattedInt = Formatter.NumberWithCommas(_upgradeTreeValue.Nodes[_currentNode].UpgradeCost);
        _nodeCostText.SetText(formattedInt);

        _nodePriceText.gameObject.SetActive(true);
        _nodeSlashText.gameObject.SetActive(true);
        _nodeLevelText.gameObject.SetActive(true);

        // The level shown is one-based: with _currentNode 2 of 5 nodes, the label is built from 3
        // and ends with /5.
        int currentNodeLevel = _currentNode + 1;
        string NormalizedNodeLevel = IntToStringExtensions.IntToStringWithTensOS(currentNodeLevel);
        _nodePriceText.SetText($"LEVEL {NormalizedNodeLevel}/{_upgradeTreeValue.Nodes.Count}");

        // Money below the cost turns the Button component off and the cost text red; otherwise the
        // button is on and the text green. If the entry is null, the lifted comparison is false
        // and the button is turned on.
        if (PlayerManager.Instance.TotalMoney < _upgradeTreeValue.Nodes[_currentNode]?.UpgradeCost)
        {
            _buttonUpgrade.enabled = false;
            if (_currentNode >= 0 && _currentNode < _upgradeTreeValue.Nodes.Count)
                _nodeCostText.color = _colorRed;
        }
        else
        {
            _buttonUpgrade.enabled = true;
            if (_currentNode >= 0 && _currentNode < _upgradeTreeValue.Nodes.Count)
                _nodeCostText.color = _colorGreen;
        }
    }

    private void Hide()
    {
        _buttonShow.SetActive(true);
        gameObject.SetActive(false);

        _buttonClose.onClick.RemoveAllListeners();
        _buttonUpgrade.onClick.RemoveAllListeners();

        // Both pulses stop, so CheckFirstTimeEnabled in the next Show starts with them off.
        _buttonClose.gameObject.GetComponentInChildren<Zoom>()._canZoom = false;
        _buttonUpgrade.gameObject.GetComponentInChildren<Zoom>()._canZoom = false;
    }

    private void OnCloseButtonClick()
    {
        Hide();
    }

    private void OnUpgradeButtonClick()
    {
        // Upgrade Player
        SetBoolFirstTime(FIRST_TIME_UPGRADE_KEY);
        // Saved before money is taken. UpdateTexts turns the button off whenever the cost is more
        // than the money.
        _currentNode++;
        PlayerPrefs.SetInt(UPGRADE_KEY, _currentNode);

        // _currentNode now points past the bought node, so the bought one sits at _currentNode -
        // 1.
        var boughtNode = _upgradeTreeValue.Nodes[_currentNode - 1];
        // The cost is taken from the money, and the node counts as bought.
        PlayerManager.Instance.DecreaseMoney(boughtNode.UpgradeCost);
        _upgradeTreeNodes[_currentNode - 1].Toggle(boughtNode.NodeType);

        // Scale up curr Node
        ScaleUp(_upgradeTreeNodes[_currentNode - 1].transform, 0.3f);

        // The node to pulse is the next one to buy or, after the last purchase, the extra top
        // node.
        var affectedNodeTransform = (_currentNode < _upgradeTreeValue.Nodes.Count)
            ? _upgradeTreeNodes[_currentNode].transform
            : _upgradeTreeFirstNode.transform;

        // Scale up&down next Node
        ScaleUpAndDown(affectedNodeTransform, 0.3f);

        // The button is off while the bonus update runs. UpdateTexts inside that update turns it
        // back on if the next node is affordable, and after the last node leaves it off.
        _buttonUpgrade.enabled = false;

        // Update Bonus
        UpdateBonusValues(_currentNode, boughtNode.NodeType);

        // Snaps to the next node to buy, or to node 0 once all are bought.
        if (_currentNode < _upgradeTreeValue.Nodes.Count)
            SnapToElement(_currentNode);
        else if (_currentNode == _upgradeTreeValue.Nodes.Count)
            SnapToElement(0);

        // After the last purchase the mask moves up 10 units and the panel slides back to y 0 with
        // the down curve. The kill below replaces the snap tween started just above.
        if (_currentNode == _upgradeTreeValue.Nodes.Count)
        {
            _scrollMask.anchoredPosition = new Vector2(_scrollMask.anchoredPosition.x, _scrollMask.anchoredPosition.y + 10);

            if (_tween != null)
                _tween.Kill();
            _tween = _scrollingPanel.DOAnchorPos(GetScrollTargetPosition(), _upgradeTreeValue.Speed).SetEase(_upgradeTreeValue.MovingDownAnimationCurve);
        }
    }

    public void SnapToElement(int element)
    {
        // The panel moves from where it is now by the target's world position negated, with
        // _snapOffset taken off y. A target at world (40, 300) with offset 10 moves the panel by
        // (-40, -310).
        var snapTarget = _upgradeTreeNodes[element].GetComponent<RectTransform>();

        Vector2 snapPos = -snapTarget.transform.position;
        snapPos.y = snapPos.y - _snapOffset;

        if (_tween != null)
            _tween.Kill();
        _tween = _scrollingPanel.DOAnchorPos(_scrollingPanel.anchoredPosition + snapPos, _upgradeTreeValue.Speed).SetEase(_upgradeTreeValue.MovingUpAnimationCurve);
    }

    /// <summary>
    /// Where the panel rests in view: its own x, at the top.
    /// </summary>
    private Vector2 GetScrollTargetPosition()
    {
        return new Vector2(_scrollingPanel.anchoredPosition.x, 0f);
    }

    /// <summary>
    /// Grows to 1.2 by 1.3 and stays there; nothing here returns the scale to one.
    /// </summary>
    private static void ScaleUp(Transform targetTransform, float duration)
    {
        Sequence scaleSequence = DOTween.Sequence();

        scaleSequence.Append(targetTransform.DOScale(new Vector3(1.2f, 1.3f, 1f), duration));

        scaleSequence.Play();
    }

    /// <summary>
    /// Shrinks toward (0.1, 0, 0), then sets the scale back to one when the sequence completes.
    /// </summary>
    private void ScaleDown(Transform targetTransform, float duration)
    {
        Sequence scaleSequence = DOTween.Sequence();

        scaleSequence.Append(targetTransform.DOScale(new Vector3(.1f, 0f, .0f), duration));

        scaleSequence.Play();

        scaleSequence.OnComplete(() =>
        {
            targetTransform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// Grows to 1.2 by 1.3, then goes back to one, each step taking duration, so 0.3 gives 0.6 s in
    /// all.
    /// </summary>
    private static void ScaleUpAndDown(Transform targetTransform, float duration)
    {
        Sequence scaleSequence = DOTween.Sequence();

        scaleSequence.Append(targetTransform.DOScale(new Vector3(1.2f, 1.3f, 1f), duration));
        scaleSequence.Append(targetTransform.DOScale(Vector3.one, duration));

        scaleSequence.Play();
    }

    private static bool GetBoolFirstTime(string key)
    {
        // A missing key reads as 0, which is false; any nonzero value is true.
        return IntToBool(PlayerPrefs.GetInt(key, 0));
    }

    private static void SetBoolFirstTime(string key)
    {
        PlayerPrefs.SetInt(key, BoolToInt(true));
    }

    private static int BoolToInt(bool val)
    {
        if (val)
            return 1;
        else
            return 0;
    }

    private static bool IntToBool(int val)
    {
        if (val != 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Clearing the flag brings the tutorial overlay back.
    /// </summary>
    [ContextMenu("ResetTree")]
    public void ResetTree()
    {
        // Takes effect at the next Show, which reads the node back as 0. Views and multipliers
        // already shown are not changed here.
        PlayerPrefs.SetInt(UPGRADE_KEY, 0);
        PlayerPrefs.SetInt(FIRST_TIME_UPGRADE_KEY, 0);
    }
}

using Obvious.Soap;
using UnityEngine;

/// <summary>
/// What an upgrade zone levels up: a subject's upgrades (e.g. the player's speed and treatment
/// speed), each a level with its price list, where the price at index n buys level n + 1. The
/// gauge's square stands up while the money covers every next level; LevelUpAll pays for them and
/// raises each level not yet at its last.
/// </summary>
public class UpgradeSubjectLevels : MonoBehaviour
{
    [SerializeField] private Gauge _gauge;
    [SerializeField] private bool _isTutorial;
    [SerializeField] private IntVariable[] _levels;
    [SerializeField] private ScriptableListInt[] _prices;

    public Gauge Gauge => _gauge;
    public bool IsTutorial => _isTutorial;
    /// <summary>
    /// Nothing to buy: every level is at its last, or the money falls short of the price.
    /// </summary>
    public bool IsGaugeEmpty => Price == 0 || PlayerManager.Instance.TotalMoney < Price;

    /// <summary>
    /// The sum of the next levels' prices, e.g. speed 50 and treatment speed 80 make 130.
    /// </summary>
    private int Price
    {
        get
        {
            int price = 0;
            for (int i = 0; i < _levels.Length; i++)
                if (_levels[i].Value < _prices[i].Value.Count)
                    price += _prices[i].Value[_levels[i].Value];
            return price;
        }
    }

    private void Update()
    {
        _gauge.Square.localScale = new Vector3(1f, IsGaugeEmpty ? 0f : 1f, 1f);
    }

    public void LevelUpAll()
    {
        if (PlayerManager.Instance.DecreaseMoney(Price) == 0)
            return;
        for (int i = 0; i < _levels.Length; i++)
            if (_levels[i].Value < _prices[i].Value.Count)
                _levels[i].Value++;
    }
}

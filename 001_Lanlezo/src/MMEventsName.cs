/// <summary>
/// Four event names as string constants; each value is its constant's name in PascalCase, with UI
/// kept in capitals.
/// </summary>
public class MMEventsName
{
	public const string ON_UPGRADE_SPEED = "OnUpgradeSpeed";

	public const string ON_UPGRADE_CAPACITY = "OnUpgradeCapacity";

	public const string ON_UPGRADE_PROFIT = "OnUpgradeProfit";

	public const string PLAY_UI_COLLECT_MONEY = "PlayUICollectMoney";
}

/// <summary>
/// Seven pool IDs as string constants; each value is exactly its constant's name, so a
/// case-sensitive match must keep this spelling.
/// </summary>
public static class PoolID
{
	public const string Money = "Money";

	public const string Ambulance = "Ambulance";

	public const string MedBox = "MedBox";

	public const string Arrow = "Arrow";

	public const string CorpseCleaner = "CorpseCleaner";

	public const string MoneyPopUp = "MoneyPopUp";

	public const string BoostPopUp = "BoostPopUp";
}

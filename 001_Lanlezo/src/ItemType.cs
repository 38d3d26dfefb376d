/// <summary>
/// Item categories; None is zero, so unset fields read as None.
/// </summary>
public enum ItemType
{
	None,
	Weapon,
	Helmet,
	Vest
}

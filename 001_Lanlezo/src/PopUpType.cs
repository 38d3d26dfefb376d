/// <summary>
/// Two pop-up kinds; Money is zero, the default for unset fields.
/// </summary>
public enum PopUpType
{
	Money,
	Boost
}

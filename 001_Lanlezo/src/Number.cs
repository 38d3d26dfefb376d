/// <summary>
/// Which drug an illness needs; ZERO is none.
/// </summary>
public enum Number
{
	ZERO,
	ONE,
	TWO,
	THREE
}

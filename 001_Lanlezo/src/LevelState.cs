/// <summary>
/// Four level phases; Wait is zero, the default for unset fields.
/// </summary>
public enum LevelState
{
	Wait,
	Prepare,
	Playing,
	End
}

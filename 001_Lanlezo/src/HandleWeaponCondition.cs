/// <summary>
/// Five weapon-handling states; Wait is zero, the default for unset fields.
/// </summary>
public enum HandleWeaponCondition
{
	Wait,
	ChooseWeapon,
	FreeMove,
	Attack,
	Dead
}

/// <summary>
/// Holds sound indices as integer constants in four groups whose numbering restarts at zero: money
/// sounds 0 to 2, treatment sounds 0 to 15, upgrade-tree sounds 0 to 2, and a last group 0 to 6.
/// Numbers repeat across groups, so TREATMENT_WRITING, UPGRADE_TREE_SHOW and TREATMENT_FINISH all
/// equal 0; a value names a sound only together with its group.
/// </summary>
public static class SFX
{
	public const int MONEY_FLY = 0;

	public const int MONEY_FLY_FINISH = 1;

	public const int MONEY_CHECK_IN = 2;

	public const int TREATMENT_WRITING = 0;

	public const int TREATMENT_THROW = 1;

	public const int TREATMENT_SHOT = 2;

	public const int ELECTRIC_CHARGE = 3;

	public const int TREATMENT_CHEER = 4;

	public const int CLEAN_SUCK = 5;

	public const int TREATMENT_CHAINSAW = 6;

	public const int TREATMENT_LIGHTER_OPEN = 7;

	public const int TREATMENT_LIGHTER_BURN = 8;

	public const int TREATMENT_HAMMER = 9;

	public const int TREATMENT_CREAM = 10;

	public const int TREATMENT_MUSHROOM = 11;

	public const int TREATMENT_TREE = 12;

	public const int TREATMENT_SPLASH = 13;

	public const int TREATMENT_SURGERY = 14;

	public const int TREATMENT_TALKING = 15;

	public const int UPGRADE_TREE_SHOW = 0;

	public const int UPGRADE_TREE_UPGRADE = 1;

	public const int UPGRADE_TREE_HIDE = 2;

	public const int TREATMENT_FINISH = 0;

	public const int DRUGSHELF_FILL = 1;

	public const int TAKE_DRUG = 2;

	public const int CLEAN_FINISH = 3;

	public const int LEVEL_UP = 4;

	public const int UNLOCK = 5;

	public const int UNLOCK_BED = 6;
}

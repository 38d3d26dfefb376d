/// <summary>
/// Holds sixteen string keys as constants whose values do not follow the constant names: three
/// carry an "FX_" prefix, eleven an "Item_" prefix, one a "Staff_" prefix and DROP_ITEM none. For
/// example PICKABLE_ITEM_STACK_CAKE holds "Item_Cake" and BULLET_HIT_DECAL holds
/// "FX_BulletDecalStone", so a key must be taken from the constant, not rebuilt from its name.
/// </summary>
public class KPoolKey
{
	public const string DROP_ITEM = "DropItem";

	public const string BULLET_TRAIL = "FX_BulletTrail";

	public const string BLOOD_SPHERE = "FX_BloodSphere";

	public const string BULLET_HIT_DECAL = "FX_BulletDecalStone";

	public const string PICKABLE_ITEM_MONEY = "Item_Money";

	public const string PICKABLE_ITEM_STACK_TRASH = "Item_Trash";

	public const string PICKABLE_ITEM_STACK_ICE_CREAM = "Item_IceCream";

	public const string PICKABLE_ITEM_STACK_BLIZZARD_CUP = "Item_BlizzardCup";

	public const string PICKABLE_ITEM_STACK_BIG_BOX_ICE_CREAM = "Item_BigBoxIceCream";

	public const string PICKABLE_ITEM_STACK_TSHIRT = "Item_TShirt";

	public const string PICKABLE_ITEM_STACK_CAP = "Item_Cap";

	public const string PICKABLE_ITEM_STACK_BIG_BOX_BLIZZARD = "Item_BigBoxBlizzard";

	public const string PICKABLE_ITEM_STACK_CAKE = "Item_Cake";

	public const string PICKABLE_ITEM_FLYER_TRUNG = "Item_Flyer_TRUNG";

	public const string PICKABLE_ITEM_FLYER_DIBEN = "Item_Flyer_DIBEN";

	public const string STAFF_WAITER = "Staff_Waiter";
}

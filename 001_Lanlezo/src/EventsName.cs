/// <summary>
/// Holds eight event names as string constants, so code that raises or handles an event can share
/// one spelling; each value is its constant's name in PascalCase, for example ROOM_UPGRADE holds
/// "RoomUpgrade".
/// </summary>
public class EventsName
{
	public const string ON_ENTER_UPGRADE_ROOM_PLAYER = "OnEnterUpgradeRoomPlayer";

	public const string ON_LEAVE_UPGRADE_ROOM_PLAYER = "OnLeaveUpgradeRoomPlayer";

	public const string ON_ENTER_UPGRADE_ROOM_NURSE = "OnEnterUpgradeRoomNurse";

	public const string ON_LEAVE_UPGRADE_ROOM_NURSE = "OnLeaveUpgradeRoomNurse";

	public const string ON_SPAWN_STAFF = "OnSpawnStaff";

	public const string ROOM_UPGRADE = "RoomUpgrade";

	public const string ER_UPGRADE = "ErUpgrade";

	public const string UPDATE_STAR = "UpdateStar";
}

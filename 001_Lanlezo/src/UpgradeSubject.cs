/// <summary>
/// Who an upgrade applies to: the player or the staff.
/// </summary>
public enum UpgradeSubject
{
    Player, Staff
}

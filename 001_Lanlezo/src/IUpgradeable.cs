/// <summary>
/// Contract for types that apply a move-speed upgrade for a level.
/// </summary>
public interface IUpgradeable
{
	void UpgradeMoveSpeed(int level);
}

/// <summary>
/// Maps seven layer roles to integer layer numbers, listed out of numeric order.
/// </summary>
public class LayerManager
{
	public const int WALL = 6;

	public const int PLAYER = 3;

	public const int ENEMY = 8;

	public const int BUILDING = 9;

	public const int DEAD_BODY = 10;

	public const int WAY_POINT = 12;

	public const int INTERACTIVE_BODY = 11;
}

/// <summary>
/// Whether the centre menu is pointed at (the nurses then wait at the exit).
/// </summary>
public static class MenuManager
{
    public static bool IsPointedCenterMenu;
}

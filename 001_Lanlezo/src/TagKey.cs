/// <summary>
/// The tags the code compares against.
/// </summary>
public static class TagKey
{
    public const string PLAYER = "Player";
}

/// <summary>
/// Holds the scene's shared parts, such as its unlocks (UnlockHolder), for lookups by kind.
/// </summary>
public class ComponentHolder : Singleton<ComponentHolder>
{
}

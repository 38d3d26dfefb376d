/// <summary>
/// The kinds of parts a hospital unlocks.
/// </summary>
public enum TagCategory
{
    Reception
}

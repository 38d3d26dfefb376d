/// <summary>
/// Money is kept as a float; labels show it floored to whole units, as the money text does.
/// </summary>
public static class FloatExtensions
{
    public static string TreatDecimal(this float value)
    {
        return ((int)System.Math.Floor(value)).ToString();
    }
}

using System.Globalization;

public static class Formatter
{
    /// <summary>
    /// Groups the thousands, e.g. 12500 as "12,500".
    /// </summary>
    public static string NumberWithCommas(int number)
    {
        return number.ToString("#,0", CultureInfo.InvariantCulture);
    }
}

public static class IntToStringExtensions
{
    /// <summary>
    /// At least two digits, the tens as 0 when empty: 3 as "03", 12 as "12".
    /// </summary>
    public static string IntToStringWithTensOS(int value)
    {
        return value.ToString("00");
    }
}

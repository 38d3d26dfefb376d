using System;
using System.Globalization;

namespace Lanlezo.UI
{
    /// <summary>
    /// Short forms of large amounts for a currency HUD: 999, 1.2K, 35M, 4.1B.
    /// </summary>
    public static class CurrencyHUD_LongUtil
    {
        private static readonly string[] Units = { "", "K", "M", "B", "T", "Q" };

        public static string ShortenString(long value)
        {
            double shown = value;
            int unit = 0;
            while (Math.Abs(shown) >= 1000 && unit < Units.Length - 1)
            {
                shown /= 1000;
                unit++;
            }
            return unit == 0 ? value.ToString(CultureInfo.InvariantCulture)
                : Math.Floor(shown * 10) / 10 + Units[unit];
        }
    }
}

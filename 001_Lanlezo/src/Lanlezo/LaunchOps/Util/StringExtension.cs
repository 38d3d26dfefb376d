using System.Globalization;
using Lanlezo.Core;

namespace Lanlezo.LaunchOps.Util
{
	/// <summary>
	/// Extension methods on a remote config key, one reader per value type; a missing or unreadable value reads as the
	/// type's default.
	/// </summary>
	public static class StringExtension
	{
		public static string RemoteConfigToString(this string key)
		{
			return Sd_RemoteConfig.Instance.GetValue(key);
		}

		public static int RemoteConfigToInt(this string key)
		{
			return int.TryParse(key.RemoteConfigToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : default(int);
		}

		public static long RemoteConfigToLong(this string key)
		{
			return long.TryParse(key.RemoteConfigToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : default(long);
		}

		public static float RemoteConfigToFloat(this string key)
		{
			return float.TryParse(key.RemoteConfigToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : default(float);
		}

		public static double RemoteConfigToDouble(this string key)
		{
			return double.TryParse(key.RemoteConfigToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : default(double);
		}
	}
}

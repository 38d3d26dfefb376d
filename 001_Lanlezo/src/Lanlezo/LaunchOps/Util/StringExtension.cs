namespace Lanlezo.LaunchOps.Util
{
	/// <summary>
	/// Extension methods on a remote config key, one reader per value type.
	/// </summary>
	public static class StringExtension
	{
		public static string RemoteConfigToString(this string key)
		{
			return null;
		}

		public static int RemoteConfigToInt(this string key)
		{
			return default(int);
		}

		public static long RemoteConfigToLong(this string key)
		{
			return default(long);
		}

		public static float RemoteConfigToFloat(this string key)
		{
			return float.TryParse(key.RemoteConfigToString(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value) ? value : default(float);
		}

		public static double RemoteConfigToDouble(this string key)
		{
			return default(double);
		}
	}
}

using Lanlezo.Core;
using Lanlezo.Localize;

namespace Lanlezo.Statics
{
	/// <summary>
	/// Texts by key from the Locale table, in the chosen language: the language's code in the font settings names the
	/// Locale column; a missing text falls back to English, an unknown key to the key itself.
	/// </summary>
	public class LocalizeManager
	{
		public static LocalizeManager Instance { get; } = new LocalizeManager();

		public string GetValue(string key)
		{
			var row = DataBase.Get<Locale>(key);
			if (row == null)
				return key;
			var info = FontManagerSettings.Instance.SupportedLanguageInfos.Find(i => i.Language == App.Language);
			return (info == null ? null : typeof(Locale).GetField(info.Code)?.GetValue(row) as string) ?? row.en;
		}

		public string GetValue(string key, object[] parameters)
		{
			return string.Format(GetValue(key), parameters);
		}
	}
}

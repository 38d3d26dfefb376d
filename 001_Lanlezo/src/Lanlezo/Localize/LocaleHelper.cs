using System.Collections.Generic;
using TMPro;

namespace Lanlezo.Localize
{
	public static class LocaleHelper
	{
		/// <summary>
		/// One registered label: its text component, locale key and the format arguments given to
		/// Localize.
		/// </summary>
		private struct Info
		{
			public int Hash;

			public TMP_Text TMP;

			public string LocaleKey;

			public object[] Args;
		}

		private static LinkedList<Info> _infos;

		private static HashSet<int> _hashes;

		public static void Localize(TMP_Text tmp, string key, params object[] args)
	    {
	    }

		public static void OnChangeLanguage()
	    {
	    }
	}
}

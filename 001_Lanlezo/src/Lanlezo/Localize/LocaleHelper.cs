/*
 * Remembers each TMP text with its locale key and arguments and writes the localized string. It
 * rewrites all remembered texts when the font manager signals a language change.
 */
using System.Collections.Generic;
using System.Linq;
using Lanlezo.Statics;
using TMPro;

namespace Lanlezo.Localize
{
	public static class LocaleHelper
	{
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
			if (_infos == null)
			{
				_infos = new LinkedList<Info>();
				_hashes = new HashSet<int>();
				FontManager.Instance.RegisteListener(OnChangeLanguage);
			}

			var info = new Info { Hash = tmp.GetInstanceID(), TMP = tmp, LocaleKey = key, Args = args };
			// A repeat call for the same component replaces its old entry, so each text keeps one
			// key.
			if (!_hashes.Add(info.Hash))
				_infos.Remove(_infos.First(i => i.Hash == info.Hash));
			_infos.AddLast(info);
			tmp.text = key.Locale(args);
	    }

		public static void OnChangeLanguage()
	    {
			foreach (var info in _infos)
				info.TMP.text = info.LocaleKey.Locale(info.Args);
	    }
	}
}

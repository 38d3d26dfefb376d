/*
 * A project-wide font settings asset, loaded lazily from a Resources file named
 * FontManagerSettings. It exposes a resource folder name, a font data prefix and the supported
 * languages, each paired with a code.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Localize
{
	[CreateAssetMenu(fileName = "FontManagerSettings", menuName = "Lanlezo/Localize/FontManagerSettings Settings")]
	public class FontManagerSettings : ScriptableObject
	{
		private static FontManagerSettings _instance;

		public static FontManagerSettings Instance
		{
			get
			{
				// Loaded on first access and cached; if no asset is found it stays null, and each
				// later read tries the load again.
				if (_instance == null)
					_instance = Resources.Load<FontManagerSettings>(nameof(FontManagerSettings));
				return _instance;
			}
		}

		[SerializeField]
		private string _resourceFolderName;
		public string ResourceFolderName
		{
			get
			{
				return _resourceFolderName;
			}
		}

		[SerializeField]
		private string _fontDataPrefix;
		public string FontDataPrefix
		{
			get
			{
				return _fontDataPrefix;
			}
		}

		[SerializeField]
		[Space(20f)]
		private List<FontManagerSettings.LanguageInfo> _supportedLanguageInfos;
		public List<FontManagerSettings.LanguageInfo> SupportedLanguageInfos
		{
			get
			{
				return _supportedLanguageInfos;
			}
		}

		[System.Serializable]
		public class LanguageInfo
		{
			public SystemLanguage Language;

			public string Code;
		}
	}
}

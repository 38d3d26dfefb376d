/*
 * Asset tying one SystemLanguage to a TMP font asset and keyed materials. FontManager loads every
 * such asset in its folder, files each material under Language_Key, and uses the first as the
 * default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Localize
{
	[CreateAssetMenu(fileName = "FontData_", menuName = "Lanlezo/Localize/FontData")]
	public class FontData : ScriptableObject
	{
		[System.Serializable]
		public class MaterialData
		{
			public string Key;
			public Material Material;
		}

		[SerializeField]
		private TMPro.TMP_FontAsset _FontAsset;

		[SerializeField]
		private SystemLanguage _language;

		[SerializeField, Space]
		private List<MaterialData> _materialDataList;

		public SystemLanguage Language => _language;

		public TMPro.TMP_FontAsset FontAsset => _FontAsset;

		public List<MaterialData> MaterialDataList => _materialDataList;
	}
}

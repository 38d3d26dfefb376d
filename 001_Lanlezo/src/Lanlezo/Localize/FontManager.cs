using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;
using System.Linq;
using TMPro;
using Lanlezo.Core;

namespace Lanlezo.Localize
{
	public class FontManager
	{
		private static FontManager _instance;
		public static FontManager Instance
		{
			get
			{
				if (_instance == null)
					_instance = new FontManager();

				return _instance;
			}
		}

		private string _resourceFolder;
		private string _fontDataPrefix;
		private FontData _currentFontData;
		private Dictionary<string, Material> _materialSet;
		private HashSet<FontChangeListener> _listenerSet;
		private HashSet<SystemLanguage> _supportedLanguageSet;
		private UnityEvent _onFontChangeEvent;

		private bool _isRefreshingFont;
		public bool IsInited { get; private set; } = false;

		public SystemLanguage CurrentLanguage => _currentFontData.Language;

		public TMP_FontAsset CurrentFontAsset => _currentFontData.FontAsset;

		public Material CurrentFontDefaultMaterial
		{
			get
			{
				if (_currentFontData.MaterialDataList.Count == 0)
					return null;

				return _currentFontData.MaterialDataList[0].Material;
			}
		}

		public void Init()
		{
			if (IsInited)
				return;

			_resourceFolder = FontManagerSettings.Instance.ResourceFolderName;
			_fontDataPrefix = FontManagerSettings.Instance.FontDataPrefix;

			_listenerSet = new HashSet<FontChangeListener>();
			_materialSet = new Dictionary<string, Material>();
			_onFontChangeEvent = new UnityEvent();
			_supportedLanguageSet = new HashSet<SystemLanguage>();

			FontData[] fontArr = Resources.LoadAll<FontData>(_resourceFolder);
			for(int n = 0; n < fontArr.Length; n++)
			{
				 FontData data = fontArr[n];

				if (IsInited && data.Language == CurrentLanguage)
					continue;

				data.FontAsset.atlasPopulationMode = AtlasPopulationMode.DynamicOS;

				if (TMP_Settings.fallbackFontAssets != null &&
					TMP_Settings.fallbackFontAssets.Contains(data.FontAsset) == false)
					TMP_Settings.fallbackFontAssets.Add(data.FontAsset);


				_supportedLanguageSet.Add(data.Language);

				foreach (FontData.MaterialData materialData in data.MaterialDataList)
				{
					_materialSet.Add($"{data.Language}_{materialData.Key}", materialData.Material);
				}
			}

			IsInited = true;
			InitFirstLanguage();
		}

		private void InitFirstLanguage()
		{
#if UNITY_EDITOR
			SystemLanguage systemlanguage = LocalizeSettings.Instance.PreferredLanguage;
			if (systemlanguage == default(SystemLanguage))
				systemlanguage = Localize.Instance.GetPreferredLanguage();
#else
		SystemLanguage systemlanguage = App.Language;

		DebugEx.Log("InitFirstLanguage : " + systemlanguage);

#endif
			if (_supportedLanguageSet.Contains(systemlanguage) == false)
			{
#if UNITY_EDITOR
                systemlanguage = LocalizeSettings.Instance.DefaultLanguage;
#else
			systemlanguage = App.DEFAULT_LAN;
#endif
			}
			ChangeLanguage(systemlanguage);
		}

		public void ChangeLanguage(SystemLanguage language)
		{
			if (IsInited == false || _supportedLanguageSet.Contains(language) == false)
				return;

			_currentFontData = Resources.Load<FontData>($"{_resourceFolder}/{_fontDataPrefix}{language}");

			RefreshFontData();
		}

		public void RegisterListener(FontChangeListener listener)
		{
			if (listener == null)
				return;

			if (_listenerSet.Contains(listener))
				return;

			_listenerSet.Add(listener);

			if (_currentFontData == null)
				return;

			ApplyFont(listener);
		}

		public void UnregisterListener(FontChangeListener listener)
		{
			if (listener == null)
				return;

			if (_listenerSet.Contains(listener) == false)
				return;

			_listenerSet.Remove(listener);
		}

		public void RegisteListener(UnityAction listener)
		{
			_onFontChangeEvent.AddListener(listener);
		}

		public void UnregisteListener(UnityAction listener)
		{
			_onFontChangeEvent.RemoveListener(listener);
		}

		public void ApplyFont(FontChangeListener listener)
		{
			if (listener.TMP == null)
				return;

			if (IsInited == false)
			{
				listener.TMP.font = TMP_Settings.defaultFontAsset;
				listener.TMP.fontSharedMaterial = TMP_Settings.defaultFontAsset.material;
				return;
			}

			listener.TMP.font = CurrentFontAsset;

			if (listener.MaterialKey != null)
			{
				if (_materialSet.TryGetValue($"{CurrentLanguage}_{listener.MaterialKey}", out Material value))
				{
					listener.TMP.fontSharedMaterial = value;
					return;
				}
			}
			listener.TMP.fontSharedMaterial = CurrentFontDefaultMaterial;
		}

		private void RefreshFontData()
		{
			_isRefreshingFont = true;
			foreach (FontChangeListener listener in _listenerSet)
			{
				ApplyFont(listener);
			}

			_onFontChangeEvent.Invoke();
			_isRefreshingFont = false;
		}
	}
}

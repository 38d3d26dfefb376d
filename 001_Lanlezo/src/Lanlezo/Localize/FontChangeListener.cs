/*
 * Hooks one TextMeshPro text into FontManager. On Start it registers, and the current font and the
 * material under _materialKey are applied if a language is already chosen and again on each
 * language change. On OnDestroy it unregisters.
 */
using TMPro;
using UnityEngine;

namespace Lanlezo.Localize
{
	public class FontChangeListener : MonoBehaviour
	{
		[SerializeField]
		private bool _canChangeFont = true;

		[SerializeField, Space]
		private TextMeshProUGUI _tmp;

		[SerializeField]
		private string _materialKey;

		private SystemLanguage _currentLanguage;

		private bool _registeredOnChangeListener = false;

		public TextMeshProUGUI TMP => _tmp;

		public string MaterialKey => _materialKey;

		private void Start()
		{
			FontManager.Instance.RegisterListener(this);
		}

		private void OnDestroy()
		{
			FontManager.Instance.UnregisterListener(this);
		}
	}
}

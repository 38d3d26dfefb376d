/*
 * Localizes the assigned text at Start with its Inspector locale key and no arguments.
 */
using TMPro;
using UnityEngine;

namespace Lanlezo.Localize
{
	public class LocaleInfo : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _tmp;

		[SerializeField]
		private string _localeKey;

		private void Start()
		{
			LocaleHelper.Localize(_tmp, _localeKey);
		}
	}
}

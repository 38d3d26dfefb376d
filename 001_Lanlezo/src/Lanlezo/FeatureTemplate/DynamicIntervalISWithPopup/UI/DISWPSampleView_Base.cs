/*
 * Holds the Inspector-assigned widgets of a popup view: two buttons, an icon, and title, message
 * and caption texts, left protected so subclasses can wire and fill them.
 */
using Lanlezo.UIv2;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Lanlezo.FeatureTemplate.DynamicIntervalISWithPopup.UI
{
	public class DISWPSampleView_Base : UIBase
	{
		[SerializeField]
		protected Button BTN_GetReward;

		[SerializeField]
		protected Button BTN_OK;

		[SerializeField]
		protected Image IMG_Icon;

		[SerializeField]
		protected TextMeshProUGUI TMP_PopupTitle;

		[SerializeField]
		protected TextMeshProUGUI TMP_PopupMessage;

		[SerializeField]
		protected TextMeshProUGUI TMP_GetRewardCaption;

		[SerializeField]
		protected TextMeshProUGUI TMP_OKCaption;
	}
}

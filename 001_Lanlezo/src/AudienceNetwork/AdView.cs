/*
 * Banner size and placement options, plus the signatures of ad view event callbacks; the internal
 * ones also take an integer id, and the public ones do not.
 */
using UnityEngine;
using AudienceNetwork.Utility;

namespace AudienceNetwork
{
	public enum AdSize {
		BANNER_HEIGHT_50,
		BANNER_HEIGHT_90,
		RECTANGLE_HEIGHT_250
	}

	public enum AdPosition {
		CUSTOM,
		TOP,
		BOTTOM
	}

	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBAdViewBridgeCallback();
	public delegate void FBAdViewBridgeErrorCallback(string error);
}

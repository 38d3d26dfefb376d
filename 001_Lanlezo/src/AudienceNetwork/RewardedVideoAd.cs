/*
 * Signatures of rewarded video event callbacks; the internal delegates add an integer id that the
 * public plain and error callbacks leave out.
 */
using UnityEngine;
using AudienceNetwork.Utility;

namespace AudienceNetwork
{
	internal delegate void FBRewardedVideoAdBridgeExternalCallback(int uniqueId);
	internal delegate void FBRewardedVideoAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBRewardedVideoAdBridgeCallback();
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}

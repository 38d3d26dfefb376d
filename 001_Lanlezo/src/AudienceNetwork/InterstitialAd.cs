/*
 * Signatures of interstitial ad event callbacks: the internal pair also pass an integer id, and
 * the public pair leave it out.
 */
using UnityEngine;
using AudienceNetwork.Utility;

namespace AudienceNetwork
{
	internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
	internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
	public delegate void FBInterstitialAdBridgeCallback();
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}

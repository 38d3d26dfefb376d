using System;

namespace Lanlezo.LaunchOps.Ads
{
	public static class RewardedAd
	{
		/// <summary>
		/// Any placement but Unknown, for a rewarded ad that has no place of its own.
		/// </summary>
		public static ERewardedPlacement GetRandomAdPlacement()
		{
			var placements = (ERewardedPlacement[])Enum.GetValues(typeof(ERewardedPlacement));
			return placements[UnityEngine.Random.Range(1, placements.Length)];
		}
	}
}

/*
 * Holds a shared lookup of impression token names keyed by ad-type index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Lanlezo.Core.AnalyticsV2
{
    public static class Util
    {
        /// <summary>
        /// Keys 0 to 3 follow the order reward, inter, open, banner; reading any other key through
        /// the indexer throws.
        /// </summary>
        public static readonly Dictionary<int, string> ImpressionTokenSet = new()
        {
            { 0, "REWARD_IMPRESSION_TOKEN" },    // reward
            { 1, "INTER_IMPRESSION_TOKEN" },    // inter
            { 2, "OPEN_IMPRESSION_TOKEN" },    // open
            { 3, "BANNER_IMPRESSION_TOKEN" }     // banner
        };
    }
}

/*
 * Reports ad outcomes as ByteBrew custom events, each carrying the sdk, ad type and placement as
 * string parameters; a failed ad also carries its failure category.
 */
using System.Collections.Generic;
using ByteBrewSDK;

namespace Lanlezo.Util
{
    /// <summary>
    /// Sends ad outcomes to ByteBrew as custom events named ad_start, ad_finished and ad_failed.
    /// </summary>
    public static class SC_Bytebrew
    {
        public static void OnAdStart(string sdk, string adType, string placement)
        {
            ByteBrew.NewCustomEvent("ad_start", Params(sdk, adType, placement));
        }

        public static void OnAdFinished(string sdk, string adType, string placement)
        {
            ByteBrew.NewCustomEvent("ad_finished", Params(sdk, adType, placement));
        }

        public static void OnAdFailed(string sdk, string adType, string placement, int category)
        {
            var parameters = Params(sdk, adType, placement);
            // Params builds a new dictionary on each call, so this extra key belongs to this event
            // alone; category 3 is sent as the string "3".
            parameters.Add("category", category.ToString());
            ByteBrew.NewCustomEvent("ad_failed", parameters);
        }

        private static Dictionary<string, string> Params(string sdk, string adType, string placement)
        {
            return new Dictionary<string, string> { { "sdk", sdk }, { "ad_type", adType }, { "placement", placement } };
        }
    }
}

/*
 * Enums that name funnel categories, keys and actions, along with the Firebase parameter keys,
 * event names and actions. Firebase members are in lower snake case.
 */
namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    public enum EFunnelCategory
    {
        Tutorial = 0,
        Normal,
    }

    public enum EFunnelEventKey
    {
        FirstOpen = 0,
        World,
        Level,
    }

    public enum EFunnelAction
    {
        Start = 0,
        End,
        Open,
    }

    public enum EFirebaseParamKey
    {
        /// <summary>
        /// The key list includes fail_platform and fail_code for reporting ad errors.
        /// </summary>
        action,
        placement,
        is_first,
        world_id,
        stage_id,
        stage_state,
        fail,
        success,
        timespent,
        virtual_currency_name,
        item_name,
        value,
        fail_platform,
        fail_code,
    }

    public enum EFirebaseEvent
    {
        ad_interstitial,
        ad_rewarded,
        ad_banner,
        ad_impression_invalid,
        ad_native,
        ad_openad,
        level_start,
        level_end,
        tutorial_complete,
        earn_virtual_currency,
        spend_virtual_currency,
    }

    public enum EFirebaseAction
    {
        /// <summary>
        /// There is one action per IAdsEventHandler method, in the same order, from Load through
        /// RevenuePaid.
        /// </summary>
        load,
        fail_load,
        loaded,
        prompt,
        start,
        fail_start,
        show,
        fail_show,
        complete,
        fail_complete,
        click,
        revenue_paid,
    }
}

namespace Lanlezo.Core.AnalyticsV2
{
    /// <summary>
    /// Immutable record of revenue paid for one ad, copied by value.
    /// </summary>
    public readonly struct RevenuePaidInfo
    {
        public readonly string NetworkName;
        /// <summary>
        /// Network Ad Unit ID
        /// </summary>
        public readonly string AdUnitId;
        /// <summary>
        /// Unity Placement (성공 광고를 호출한 위치)
        /// </summary>
        public readonly string Placement;
        /// <summary>
        /// Network Placement (Unity에서 요청한 광고의 Network Placement)
        /// </summary>
        public readonly string NetworkPlacement;
        /// <summary>
        /// Stored as given, with no unit or range check here.
        /// </summary>
        public readonly double Revenue;

        public RevenuePaidInfo(string networkName, string adUnitId, string placement, string networkPlacement, double revenue)
        {
            NetworkName = networkName;
            AdUnitId = adUnitId;
            Placement = placement;
            NetworkPlacement = networkPlacement;
            Revenue = revenue;
        }

        /// <summary>
        /// Valid when it names its ad unit and carries no negative revenue.
        /// </summary>
        public bool IsValid()
        {
            return !string.IsNullOrEmpty(AdUnitId) && Revenue >= 0;
        }
    }
}

/*
 * Two banner positions: Top has the value 0 and Bottom has the value 1.
 */
namespace Lanlezo.LaunchOps.Ads {
    public enum EBannerPosition {
        Top, Bottom
    }
}

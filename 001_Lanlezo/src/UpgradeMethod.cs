/// <summary>
/// Ways to pay for an upgrade: with money or through ads.
/// </summary>
public enum UpgradeMethod
{
    Money, Ads
}

namespace Lanlezo.Core.Analytics
{
    /// <summary>
    /// The stage types the ByteBrew stage handler names its stages by.
    /// </summary>
    public enum ByteBrewStageType
    {
        ATH,
    }
}

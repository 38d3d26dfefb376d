namespace Lanlezo.Core.AnalyticsV2.Handlers
{
    /// <summary>
    /// Marks every analytics event handler, whatever its kind.
    /// </summary>
    public interface IEventHandler
    {
    }
}

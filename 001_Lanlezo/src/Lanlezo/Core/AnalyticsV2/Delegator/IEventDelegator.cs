/*
 * Init and Release mark the start and end of an event delegator's life.
 */
namespace Lanlezo.Core.AnalyticsV2.Delegator
{
    public interface IEventDelegator
    {
        void Init();

        void Release();
    }
}

using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/* Placement는 모든 타입에 필수로 포함한다 */
	public abstract class AdsEventDelegator : EventDelegator<IAdsEventHandler>
	{
		private string _loadedPlacement;

		/// <summary>
		/// Whether an ad is loaded, known from the events forwarded: Loaded sets the placement, and
		/// Show or a failed load clears it.
		/// </summary>
		public bool IsLoaded(out string placement)
		{
			placement = _loadedPlacement;
			return placement != null;
		}

		/* Prompt */
		virtual public void Prompt(string placement)
		{
			// Every ads method forwards to each handler in _handlerList order, and an empty list
			// sends nothing. Nothing catches here, so a handler that throws keeps the event from
			// the handlers after it.
			foreach (var item in _handlerList) {
				item.Prompt(placement);
			}
		}

		/* Load */
		virtual public void Load(string placement)
		{
			foreach (var item in _handlerList) {
				item.Load(placement);
			}
		}

		virtual public void FailedToLoad(string placement, ErrorInfo errorInfo)
		{
			_loadedPlacement = null;
			foreach (var item in _handlerList) {
				item.FailedToLoad(placement, errorInfo);
			}
		}

		/// <summary>
		/// errorStr defaults to empty, so callers with only an error code still reach the handlers
		/// with an ErrorInfo.
		/// </summary>
		virtual public void FailedToLoad(string placement, EErrorFromType fromType,  int errorCode, string errorStr = "")
		{
			foreach (var item in _handlerList) {
				item.FailedToLoad(placement, new ErrorInfo(fromType, errorCode, errorStr));
			}
		}

		virtual public void Loaded(string placement)
		{
			_loadedPlacement = placement;
			foreach (var item in _handlerList) {
				item.Loaded(placement);
			}
		}

		/* Start*/
		virtual public void Start(string placement)
		{
			foreach (var item in _handlerList) {
				item.Start(placement);
			}
		}

		virtual public void FailedToStart(string placement, ErrorInfo errorInfo)
		{
			foreach (var item in _handlerList) {
				item.FailedToStart(placement, errorInfo);
			}
		}

		/// <summary>
		/// Unlike the load, show and complete variants, this overload carries no error string; the
		/// handlers get an empty one.
		/// </summary>
		virtual public void FailedToStart(string placement, EErrorFromType fromType, int errorCode)
		{
			foreach (var item in _handlerList) {
				item.FailedToStart(placement, new ErrorInfo(fromType, errorCode, ""));
			}
		}

		/* Show */
		virtual public void Show(string placement)
		{
			_loadedPlacement = null;
			foreach (var item in _handlerList) {
				item.Show(placement);
			}
		}

		virtual public void FailedToShow(string placement, ErrorInfo errorInfo)
		{
			foreach (var item in _handlerList) {
				item.FailedToShow(placement, errorInfo);
			}
		}

		virtual public void FailedToShow(string placement, EErrorFromType fromType, int errorCode, string errorStr = "")
		{
			foreach (var item in _handlerList) {
				item.FailedToShow(placement, new ErrorInfo(fromType, errorCode, errorStr));
			}
		}

		/* Completet */
		virtual public void Complete(string placement)
		{
			foreach (var item in _handlerList) {
				item.Complete(placement);
			}
		}

		virtual public void FailedToComplete(string placement, ErrorInfo errorInfo)
		{
			foreach (var item in _handlerList) {
				item.FailedToComplete(placement, errorInfo);
			}
		}
		
		virtual public void FailedToComplete(string placement, EErrorFromType fromType, int errorCode, string errorStr = "")
		{
			foreach (var item in _handlerList) {
				item.FailedToComplete(placement, new ErrorInfo(fromType, errorCode, errorStr));
			}
		}

		/* Click */
		virtual public void Click(string adUnitId)
		{
			// Click and RevenuePaid take an ad unit id rather than a placement.
			foreach (var item in _handlerList) {
				item.Click(adUnitId);
			}
		}

		/* Revenue */
		virtual public void RevenuePaid(string adUnitId, RevenuePaidInfo info)
		{
			foreach (var item in _handlerList) {
				item.RevenuePaid(adUnitId, info);
			}
		}
	}
}

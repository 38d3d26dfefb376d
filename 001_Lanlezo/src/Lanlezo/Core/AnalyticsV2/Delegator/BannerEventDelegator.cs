using Lanlezo.Util;
using Lanlezo.Core.AnalyticsV2.Handlers;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// Banner events reuse every forwarding method of AdsEventDelegator unchanged. This class only
	/// fills the TryAdd hooks: every backend's banner handler is added except the dummy.
	/// </summary>
	public class BannerEventDelegator : AdsEventDelegator
	{
		/// <summary>
		/// IDummyEventHandler 에 상속하는 핸들러는 캐릭터 배너 이벤트 전송을 하지 않아도 된다.
		/// </summary>
		protected override void TryAddDummyHandler()
		{
		}

		/// <summary>
		/// IGameAnalyticsEventHandler 에 상속하는 핸들러는 캐릭터 배너 이벤트 전송은 하지만,
		/// 엔완에 등록된 배너만 전송하여야한다.
		/// </summary>
		protected override void TryAddGameAnalyticsHandler()
		{
			_handlerList.Add(new BannerEventHandler_GameAnalytics());
		}

		/// <summary>
		/// IFirebaseEventHandler 에 상속하는 핸들러는 캐릭터 배너 이벤트 전송은 하지만,
		/// 엔완에 등록된 배너만 전송하여야한다.
		/// </summary>
		protected override void TryAddFirebaseHandler()
		{
			_handlerList.Add(new BannerEventHandler_Firebase());
		}

		/// <summary>
		/// IAdjustEventHandler 에 상속하는 핸들러는 캐릭터 배너 이벤트 전송을 하지만,
		/// 사전에 등록된 배너인지 검사를 하지 않는다.
		/// 사전에 광고 이벤트 테스트를 하여 애드젝 한도를 넘지 않게 검수를 해야한다.
		/// </summary>
		protected override void TryAddAdjust()
		{
			_handlerList.Add(new BannerEventHandler_Adjust());
		}

		/// <summary>
		/// IByteBrewEventHandler 에 상속하는 핸들러는 캐릭터 배너 이벤트 전송을 하지만,
		/// 사전에 등록된 배너인지 검사를 하지 않는다.
		/// </summary>
		protected override void TryAddByteBrew()
		{
			_handlerList.Add(new BannerEventHandler_ByteBrew());
		}
	}
}

using System.Collections.Generic;
using Lanlezo.Util;
using Lanlezo.Core.AnalyticsV2.Handlers;
using Facebook.Unity;
using System.Runtime.InteropServices;

namespace Lanlezo.Core.AnalyticsV2.Delegator
{
	/// <summary>
	/// Forwards custom events to every handler in _handlerList order. The overrides below add the
	/// Firebase and ByteBrew handlers and leave the dummy out.
	/// </summary>
	public class CustomEventDelegator : EventDelegator<ICustomEventHandler>
	{
		/// <summary>
		/// Omitted lists arrive as null, so handlers must accept null for any of the three.
		/// </summary>
		public void Send(string eventName, [Optional] List<CustomEventStringParam> stringParams, [Optional] List<CustomEventLongParam> longParams, [Optional] List<CustomEventDoubleParam> doubleParams)
		{
			foreach (var item in _handlerList) {
				// Each handler gets its own copy of eventName but shares the same list instances,
				// so a change one handler makes to a list is seen by the next. string.Copy throws
				// on a null eventName.
				item.SendCustomEvent(string.Copy(eventName), stringParams, longParams, doubleParams);
			}
		}

		public CustomEventStringParam CreateUserPropertyString(string key, string value)
		{
			return new CustomEventStringParam { name = key, value = value };
		}

		public CustomEventLongParam CreateUserPropertyLong(string key, long value)
		{
			return new CustomEventLongParam { name = key, value = value };
		}

		public CustomEventDoubleParam CreateUserPropertyDouble(string key, double value)
		{
			return new CustomEventDoubleParam { name = key, value = value };
		}

		/// <summary>
		/// IDummeyEventHandler 는 더미 핸들러를 상속한 핸들러이다.
		///
		/// 기본적으로 애널리틱스 이벤트 핸들러는 모두 본 함수를 호출하지만,
		/// 본 함수는 TryAddDummyHandler 에 구현을 비워두어 더미 이벤트 핸들러는 애널리틱스 호출에서 제외된다.
		/// </summary>
		protected override void TryAddDummyHandler()
		{
		}

		/// <summary>
		/// IFirebaseEventHandler 는 Firebase 핸들러를 상속한 핸들러이다.
		///
		/// 기본적으로 애널리틱스 이벤트 핸들러는 모두 본 함수를 호출하지만,
		/// 본 함수는 Firebase 커스텀 이벤트 핸들러를 추가한다.
		/// </summary>
		protected override void TryAddFirebaseHandler()
		{
			_handlerList.Add(new CustomEventHandler_Firebase());
		}

		/// <summary>
		/// IByteBrewEventHandler 는 IByteBrewEventHandler 를 상속한 핸들러이다.
		///
		/// 기본적으로 애널리틱스 이벤트 핸들러는 모두 본 함수를 호출하지만,
		/// 본 함수는 ByteBrew 커스텀 이벤트 핸들러를 추가한다.
		/// </summary>
		protected override void TryAddByteBrew()
		{
			_handlerList.Add(new CustomEventHandler_ByteBrew());
		}
	}
}

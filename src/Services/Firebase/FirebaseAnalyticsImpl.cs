/*
 * Sends analytics events to Firebase Analytics, turning each event's parameters into an
 * object-keyed dictionary for the native logging call.
 */
using System.Linq;
using Firebase.Analytics;
using LanvaNix.Services.Analytics;

namespace LanvaNix.Services.Firebase
{
	public class FirebaseAnalyticsImpl : IFirebaseAnalytics
	{
		public virtual void Log(AnalyticsEvent analyticsEvent)
		{
			// A null event still gets logged, under the name "unknown_event" with no parameters.
			var eventName = analyticsEvent?.EventName ?? "unknown_event";
			var eventParameters = analyticsEvent?.Parameters?.ToDictionary(kvp => kvp.Key as object, kvp => kvp.Value);

			global::Firebase.Analytics.Analytics.LogEvent(eventName, eventParameters as System.Collections.Generic.Dictionary<object, object>);
		}
	}
}

/*
 * An analytics event is a name plus a parameter map that callers may keep filling. A screen view
 * uses the fixed name screen_view and stores the screen under screen_name.
 */
using System.Collections.Generic;

namespace LanvaNix.Services.Analytics
{
	public class AnalyticsEvent
	{
		public string EventName { get; }

		public Dictionary<string, object> Parameters { get; } = new();

		public AnalyticsEvent(string eventName)
		{
			EventName = eventName;
		}
	}

	public class ScreenViewEvent : AnalyticsEvent
	{
		public ScreenViewEvent(string screenName) : base("screen_view")
		{
			Parameters["screen_name"] = screenName;
		}
	}
}

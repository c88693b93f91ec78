/*
 * Logs a single AnalyticsEvent through the Firebase analytics abstraction.
 */
using LanvaNix.Services.Analytics;

namespace LanvaNix.Services.Firebase
{
	public interface IFirebaseAnalytics
	{
		void Log(AnalyticsEvent analyticsEvent);
	}
}

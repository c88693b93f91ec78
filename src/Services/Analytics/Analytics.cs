/*
 * Sends analytics events to the IFirebaseAnalytics service, which Locator is asked for again on
 * every Log call. When that lookup yields null, the event is dropped.
 */
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Analytics
{
	/// <summary>Logs the app's analytics events through the registered IFirebaseAnalytics.</summary>
	public class Analytics
	{
		static Analytics instance;

		public static Analytics Instance => instance ??= new Analytics();

		protected virtual IFirebaseAnalytics FirebaseAnalytics => Locator.GetService<IFirebaseAnalytics>();

		public virtual void Log(AnalyticsEvent analyticsEvent)
		{
			FirebaseAnalytics?.Log(analyticsEvent);
		}
	}
}

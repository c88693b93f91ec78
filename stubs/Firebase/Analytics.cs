// Stands in for Firebase.Analytics: events are accepted and dropped.
namespace Firebase.Analytics
{
	public static class Analytics
	{
		public static void LogEvent(string name, Dictionary<object, object> parameters)
		{
		}
	}
}

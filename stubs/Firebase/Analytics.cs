// Stands in for Firebase.Analytics: each event logged is written to the console as `[analytics] event: parameters`.
namespace Firebase.Analytics
{
	public static class Analytics
	{
		public static void LogEvent(string name, Dictionary<object, object> parameters)
		{
			Console.WriteLine($"[analytics] {name}: {string.Join(", ", (parameters ?? new()).Select(p => $"{p.Key}={p.Value}"))}");
		}
	}
}

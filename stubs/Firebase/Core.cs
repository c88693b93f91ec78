// Stands in for Firebase.Core (the SDK's start-up): Configure only records that the app configured Firebase.
namespace Firebase.Core
{
	public static class App
	{
		public static bool IsConfigured { get; private set; }

		public static void Configure() => IsConfigured = true;
	}
}

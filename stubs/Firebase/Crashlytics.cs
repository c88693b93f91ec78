// Stands in for Firebase.Crashlytics: a non-fatal exception recorded is written to the console as `[crashlytics] name: reason`.
using Foundation;

namespace Firebase.Crashlytics
{
	public class Crashlytics : NSObject
	{
		public static Crashlytics SharedInstance { get; } = new Crashlytics();

		public bool IsCrashlyticsCollectionEnabled { get; private set; }

		public Crashlytics Init() => this;

		public void SetCrashlyticsCollectionEnabled(bool enabled) => IsCrashlyticsCollectionEnabled = enabled;

		public void SendUnsentReports()
		{
		}

		public void RecordExceptionModel(ExceptionModel exceptionModel)
		{
			Console.WriteLine($"[crashlytics] {exceptionModel?.Name}: {exceptionModel?.Reason}");
		}
	}

	public class ExceptionModel : NSObject
	{
		public ExceptionModel(string name, string reason)
		{
			Name = name;
			Reason = reason;
		}

		public string Name { get; }
		public string Reason { get; }
	}
}

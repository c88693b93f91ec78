// Stands in for the iOS half of MAUI's start: MauiUIApplicationDelegate builds the MAUI app from CreateMauiApp()
// when launching and exposes it (Current, Services, Application).
using Foundation;
using Microsoft.Maui.Hosting;
using UIKit;

namespace Microsoft.Maui
{
	public abstract partial class MauiUIApplicationDelegate : UIApplicationDelegate, IPlatformApplication
	{
		protected MauiUIApplicationDelegate()
		{
			Current = this;
		}

		public static MauiUIApplicationDelegate Current { get; private set; }

		public IServiceProvider Services { get; protected set; }

		public IApplication Application { get; protected set; }

		protected abstract MauiApp CreateMauiApp();

		// As on iOS, the app and its services are built before FinishedLaunching runs.
		public override bool WillFinishLaunching(UIApplication application, NSDictionary launchOptions)
		{
			EnsureBuilt();
			return true;
		}

		public override bool FinishedLaunching(UIApplication application, NSDictionary launchOptions)
		{
			EnsureBuilt();
			CreateApplicationWindow(application, launchOptions);
			return true;
		}

		void EnsureBuilt()
		{
			if (Services != null)
			{
				return;
			}
			var mauiApp = CreateMauiApp();
			Services = mauiApp.Services;
			IPlatformApplication.Current = this;
		}
	}
}

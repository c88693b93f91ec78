// Stands in for the iOS half of MAUI's start, after the app is built: the Application gets its handler, and its Window
// is created with a window scope (whose services answer alerts) and a handler on a UIWindow, which becomes key and visible.
using System.Reflection;
using Foundation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Platform;
using UIKit;

namespace Microsoft.Maui
{
	public abstract partial class MauiUIApplicationDelegate
	{
		void CreateApplicationWindow(UIApplication application, NSDictionary launchOptions)
		{
			if (Application != null)
			{
				return;
			}
			Application = Services.GetRequiredService<IApplication>();
			var applicationHandler = new PlatformApplicationHandler();
			applicationHandler.SetMauiContext(new MauiContext(Services));
			Application.Handler = applicationHandler;

			var uiWindow = new UIWindow();
			Window = uiWindow;
			var windowContext = new MauiContext(new WindowServices(Services.CreateScope().ServiceProvider));
			typeof(MauiContext).Assembly.GetType("Microsoft.Maui.MauiContextExtensions", true)
				.GetMethod("InitializeScopedServices", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Invoke(null, new object[] { windowContext });

			var window = Application.CreateWindow(new ActivationState(windowContext));
			var windowHandler = new PlatformWindowHandler(uiWindow);
			windowHandler.SetMauiContext(windowContext);
			window.Handler = windowHandler;
			uiWindow.MakeKeyAndVisible();

			window.Created();
			window.Activated();
			window.Resumed();
		}
	}
}

// Stands in for the iOS half of MAUI's application, window and page handlers: plain handlers whose platform views are
// the stand-in UIKit objects (nothing is drawn). MAUI runs a page's alerts and other platform work only once the page
// has a handler, so each page the Shell shows gets one (PlatformPageHandler.Show), and so do its views that the app
// draws wholly itself with a handler of its own.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using UIKit;

namespace Microsoft.Maui.Platform
{
	public class PlatformApplicationHandler : ElementHandler<IApplication, UIApplication>
	{
		public PlatformApplicationHandler() : base(new PropertyMapper<IApplication, PlatformApplicationHandler>())
		{
		}

		protected override UIApplication CreatePlatformElement() => UIApplication.SharedApplication;
	}

	public class PlatformWindowHandler : ElementHandler<IWindow, UIWindow>
	{
		public static readonly IPropertyMapper<IWindow, PlatformWindowHandler> WindowMapper = new PropertyMapper<IWindow, PlatformWindowHandler>
		{
			[nameof(IWindow.Content)] = MapContent,
		};

		readonly UIWindow window;

		public PlatformWindowHandler(UIWindow window) : base(WindowMapper)
		{
			this.window = window;
		}

		protected override UIWindow CreatePlatformElement() => window;

		// The window's page (the Shell) gets its handler, which shows the Shell's pages in turn; a handler that is a
		// view controller (the Shell's renderer) is the window's root view controller.
		static void MapContent(PlatformWindowHandler handler, IWindow window)
		{
			if (window.Content is IView content && content.Handler == null)
			{
				var contentHandler = content.ToHandler(handler.MauiContext);
				if ((contentHandler as UIViewController ?? contentHandler.PlatformView as UIViewController) is UIViewController controller)
				{
					handler.PlatformView.RootViewController = controller;
				}
			}
			if (window.Content is Page page and not Shell)
			{
				PlatformPageHandler.Show(page, handler.MauiContext);
			}
		}
	}

	public class PlatformPageHandler : ViewHandler<IView, UIView>
	{
		public PlatformPageHandler() : base(new PropertyMapper<IView, IViewHandler>())
		{
		}

		protected override UIView CreatePlatformView() => new UIView(UIScreen.MainScreen.Bounds);

		// Gives a page that is being shown its handler (once).
		public static void Show(Page page, IMauiContext mauiContext)
		{
			if (page == null || page.Handler != null || mauiContext == null)
			{
				return;
			}
			var handler = new PlatformPageHandler();
			handler.SetMauiContext(mauiContext);
			page.Handler = handler;
			// The views that the app draws wholly itself (a plain View of its own with a handler of its own: the native
			// schedule view) get that handler, as the page's platform view tree gives it to them on the phone.
			var handlers = mauiContext.Handlers;
			foreach (var view in ((IVisualTreeElement)page).GetVisualTreeDescendants().OfType<View>())
			{
				var mauiBase = view.GetType();
				while (!mauiBase.Assembly.GetName().Name.StartsWith("Microsoft.Maui"))
				{
					mauiBase = mauiBase.BaseType;
				}
				if (view.Handler == null && mauiBase == typeof(View) && handlers.GetHandlerType(view.GetType()) is { } type && !type.Assembly.GetName().Name.StartsWith("Microsoft.Maui"))
				{
					view.ToHandler(mauiContext);
				}
			}
		}
	}
}

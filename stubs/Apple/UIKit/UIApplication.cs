// Stands in for UIKit's application objects: UIApplication (with Main, the start), its delegate, UIWindow, UIScreen,
// UIDevice, view controllers, alerts and the colour picker. Presented controllers are held, nothing is shown.
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace UIKit
{
	public delegate void UIApplicationRestorationHandler(NSObject[] uiObjects);

	public class UIApplication : UIResponder
	{
		UIApplication()
		{
		}

		public static UIApplication SharedApplication { get; } = new UIApplication();

		public UIApplicationDelegate Delegate { get; set; }

		public UIWindow KeyWindow => Windows.FirstOrDefault(w => w.IsKeyWindow);

		public List<UIWindow> Windows { get; } = new();

		public bool IsRegisteredForRemoteNotifications { get; private set; }

		public nint ApplicationIconBadgeNumber { get; set; }

		// Registration with the push service; the device token comes back later to the delegate's exported handler.
		public void RegisterForRemoteNotifications()
		{
			IsRegisteredForRemoteNotifications = true;
			// The token is 32 random bytes from two new GUIDs, so it differs on each call, where
			// iOS hands over one issued by the push service.
			var token = NSData.FromArray(Guid.NewGuid().ToByteArray().Concat(Guid.NewGuid().ToByteArray()).ToArray());
			var appDelegate = Delegate;
			var handler = appDelegate == null ? null : new Selector("application:didRegisterForRemoteNotificationsWithDeviceToken:").FindMethod(appDelegate);
			if (handler != null)
			{
				RunLater(() => handler.Invoke(appDelegate, new object[] { this, token }));
			}
		}

		public void UnregisterForRemoteNotifications() => IsRegisteredForRemoteNotifications = false;

		public static void Main(string[] args, string principalClassName, string delegateClassName) =>
			Main(args, null, delegateClassName == null ? null : NSBundle.FindNibClass(delegateClassName));

		// The start: makes the main run loop (with MAUI's dispatcher and the device's Essentials on it), makes the
		// application delegate and runs its launch (WillFinishLaunching, then FinishedLaunching) on that loop, then runs
		// the loop until it is stopped (Ctrl+C, or NSRunLoop.Main.Stop()). A launch that fails ends the app, as on a device.
		public static void Main(string[] args, Type principalClass, Type delegateClass)
		{
			var loop = NSRunLoop.CreateMain();
			Microsoft.Maui.Platform.MainThreadDispatcher.Install(loop);
			Microsoft.Maui.Platform.DeviceEssentials.Install();
			Microsoft.Maui.Platform.FontNamedSizeService.Install();
			ConsoleCancelEventHandler stop = (sender, e) =>
			{
				e.Cancel = true;
				loop.Stop();
			};
			Console.CancelKeyPress += stop;

			var app = SharedApplication;
			System.Runtime.ExceptionServices.ExceptionDispatchInfo launchError = null;
			loop.Perform(() =>
			{
				try
				{
					if (delegateClass != null)
					{
						app.Delegate = (UIApplicationDelegate)Activator.CreateInstance(delegateClass, true);
					}
					// Launch options are an empty dictionary here, where iOS passes null for a
					// plain launch.
					var options = new NSDictionary();
					// FinishedLaunching runs only when WillFinishLaunching returns true, though
					// iOS calls both whatever the first returns.
					if (app.Delegate != null && app.Delegate.WillFinishLaunching(app, options))
					{
						app.Delegate.FinishedLaunching(app, options);
					}
				}
				catch (Exception e)
				{
					launchError = System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e);
					loop.Stop();
				}
			});
			loop.Run();
			Console.CancelKeyPress -= stop;
			// Unlike UIKit's Main, which never returns, this one returns once the loop stops, then
			// rethrows a launch failure with the stack trace of where it was thrown.
			launchError?.Throw();
		}
	}

	public class UIApplicationDelegate : UIResponder
	{
		public virtual UIWindow Window { get; set; }

		public UIWindow GetWindow() => Window;

		public virtual bool WillFinishLaunching(UIApplication application, NSDictionary launchOptions) => true;

		public virtual bool FinishedLaunching(UIApplication application, NSDictionary launchOptions) => true;

		public virtual bool ContinueUserActivity(UIApplication application, NSUserActivity userActivity, UIApplicationRestorationHandler completionHandler) => false;

		public virtual bool OpenUrl(UIApplication app, NSUrl url, NSDictionary options) => false;

		public virtual void OnActivated(UIApplication application)
		{
		}

		public virtual void OnResignActivation(UIApplication application)
		{
		}

		public virtual void DidEnterBackground(UIApplication application)
		{
		}

		public virtual void WillEnterForeground(UIApplication application)
		{
		}
	}

	public class UIWindow : UIView
	{
		public UIWindow() : this(UIScreen.MainScreen.Bounds)
		{
		}

		public UIWindow(CGRect frame) : base(frame)
		{
		}

		public UIViewController RootViewController { get; set; }
		public bool IsKeyWindow { get; private set; }
		/// <summary>
		/// These are fixed insets (47 top, 34 bottom) that can be set, whereas on a device UIKit
		/// computes them and they are read-only.
		/// </summary>
		public UIEdgeInsets SafeAreaInsets { get; set; } = new UIEdgeInsets(47, 0, 34, 0);

		public void MakeKeyAndVisible()
		{
			foreach (var window in UIApplication.SharedApplication.Windows)
			{
				window.IsKeyWindow = false;
			}
			if (!UIApplication.SharedApplication.Windows.Contains(this))
			{
				UIApplication.SharedApplication.Windows.Add(this);
			}
			IsKeyWindow = true;
			Hidden = false;
		}

		/// <summary>
		/// This also makes the window visible, which UIKit's MakeKeyWindow does not.
		/// </summary>
		public void MakeKeyWindow() => MakeKeyAndVisible();
	}

	// A 390 by 844 point screen at 3x.
	public class UIScreen : NSObject
	{
		public static UIScreen MainScreen { get; } = new UIScreen();

		public CGRect Bounds { get; } = new CGRect(0, 0, 390, 844);
		public nfloat Scale { get; } = 3;
		public nfloat NativeScale => Scale;
	}

	public class UIDevice : NSObject
	{
		public static UIDevice CurrentDevice { get; } = new UIDevice();

		public string SystemName => "iOS";
		public string SystemVersion => "17.0";
		public string Model => "iPhone";
		public string Name => "iPhone";

		/// <summary>
		/// The check compares against the fixed 17.0: (16, 4) and (17, 0) give true, while (17, 1)
		/// gives false.
		/// </summary>
		public bool CheckSystemVersion(int major, int minor)
		{
			var version = Version.Parse(SystemVersion);
			return version.Major > major || (version.Major == major && version.Minor >= minor);
		}
	}

	public class UIViewController : UIResponder
	{
		public UIViewController()
		{
		}

		protected internal UIViewController(NativeHandle handle) : base(handle)
		{
		}

		UIView view;

		public virtual UIView View
		{
			get
			{
				if (view == null)
				{
					view = new UIView(UIScreen.MainScreen.Bounds);
					ViewDidLoad();
				}
				return view;
			}
			set => view = value;
		}

		public string Title { get; set; }
		public UIViewController PresentedViewController { get; private set; }
		public UIViewController PresentingViewController { get; private set; }
		public UIViewController ParentViewController { get; private set; }
		public UIViewController[] ChildViewControllers => children.ToArray();
		readonly List<UIViewController> children = new();

		public virtual void ViewDidLoad()
		{
		}

		public virtual void ViewWillAppear(bool animated)
		{
		}

		public virtual void ViewDidAppear(bool animated)
		{
		}

		public virtual void ViewWillDisappear(bool animated)
		{
		}

		public virtual void ViewDidDisappear(bool animated)
		{
		}

		public void AddChildViewController(UIViewController child)
		{
			children.Add(child);
			child.ParentViewController = this;
		}

		public void RemoveFromParentViewController()
		{
			ParentViewController?.children.Remove(this);
			ParentViewController = null;
		}

		public virtual void PresentViewController(UIViewController viewControllerToPresent, bool animated, Action completionHandler)
		{
			if (PresentedViewController != null)
			{
				// Where UIKit only logs a warning and keeps the first presentation, this throws.
				throw new InvalidOperationException("Attempt to present a view controller on one which is already presenting");
			}
			PresentedViewController = viewControllerToPresent;
			viewControllerToPresent.PresentingViewController = this;
			// The appearance calls and the completion run before this returns, not after an
			// animation as in UIKit.
			viewControllerToPresent.ViewWillAppear(animated);
			viewControllerToPresent.ViewDidAppear(animated);
			completionHandler?.Invoke();
		}

		public virtual void DismissViewController(bool animated, Action completionHandler)
		{
			var presented = PresentedViewController ?? this;
			var presenter = presented.PresentingViewController;
			if (presenter != null)
			{
				presented.ViewWillDisappear(animated);
				presenter.PresentedViewController = null;
				presented.PresentingViewController = null;
				presented.ViewDidDisappear(animated);
			}
			completionHandler?.Invoke();
		}
	}

	public enum UIAlertControllerStyle : long
	{
		ActionSheet,
		Alert,
	}

	public enum UIAlertActionStyle : long
	{
		Default,
		Cancel,
		Destructive,
	}

	public class UIAlertAction : NSObject
	{
		readonly Action<UIAlertAction> handler;

		UIAlertAction(string title, UIAlertActionStyle style, Action<UIAlertAction> handler)
		{
			Title = title;
			Style = style;
			this.handler = handler;
		}

		public static UIAlertAction Create(string title, UIAlertActionStyle style, Action<UIAlertAction> handler) => new UIAlertAction(title, style, handler);

		public string Title { get; }
		public UIAlertActionStyle Style { get; }
		public bool Enabled { get; set; } = true;

		// The user choosing this action: the alert goes away and the handler runs.
		internal void Choose(UIAlertController alert)
		{
			alert.DismissViewController(false, null);
			handler?.Invoke(this);
		}
	}

	public class UIAlertController : UIViewController
	{
		readonly List<UIAlertAction> actions = new();

		UIAlertController(string title, string message, UIAlertControllerStyle style)
		{
			Title = title;
			Message = message;
			PreferredStyle = style;
		}

		public static UIAlertController Create(string title, string message, UIAlertControllerStyle preferredStyle) => new UIAlertController(title, message, preferredStyle);

		public string Message { get; set; }
		public UIAlertControllerStyle PreferredStyle { get; }
		public UIAlertAction[] Actions => actions.ToArray();

		public void AddAction(UIAlertAction action) => actions.Add(action);
	}

	public class UIColorPickerViewControllerDelegate : NSObject
	{
		public virtual void DidSelectColor(UIColorPickerViewController viewController, UIColor color, bool continuously)
		{
		}

		public virtual void DidFinish(UIColorPickerViewController viewController)
		{
		}
	}

	public class UIColorPickerViewController : UIViewController
	{
		public UIColorPickerViewControllerDelegate Delegate { get; set; }
		public bool SupportsAlpha { get; set; } = true;

		UIColor selectedColor = UIColor.White;

		public UIColor SelectedColor
		{
			get => selectedColor;
			set => selectedColor = value ?? UIColor.White;
		}

		// The user picking a colour: the delegate hears of it.
		internal void Pick(UIColor color)
		{
			selectedColor = color;
			Delegate?.DidSelectColor(this, color, false);
		}

		// Once shown, the user picks the colour the run queued (none: closes the picker) and the picker goes away.
		public override void ViewDidAppear(bool animated)
		{
			var color = Microsoft.Maui.Platform.DevicePicks.NextColor();
			DismissViewController(false, null);
			if (color != null)
			{
				Pick(color);
			}
			Delegate?.DidFinish(this);
		}
	}
}

// Stands in for the iOS half of MAUI's Shell (Microsoft.Maui.Controls.Platform.Compatibility): ShellRenderer is the
// Shell's handler and keeps a ShellItemRenderer for the Shell's current item; ShellItemRenderer holds one tab per section.
using Microsoft.Maui.Graphics;
using UIKit;

namespace Microsoft.Maui.Controls.Platform.Compatibility
{
	public interface IShellContext
	{
		Shell Shell { get; }
		bool AllowFlyoutGesture { get; }
		IShellItemRenderer CurrentShellItemRenderer { get; }
	}

	public interface IShellItemRenderer : IDisposable
	{
		ShellItem ShellItem { get; set; }
		UIViewController ViewController { get; }
	}

	public class ShellItemRenderer : UITabBarController, IShellItemRenderer
	{
		ShellItem shellItem;

		public ShellItemRenderer(IShellContext context)
		{
			ShellContext = context;
		}

		protected IShellContext ShellContext { get; }

		public UIViewController ViewController => this;

		public ShellItem ShellItem
		{
			get => shellItem;
			set
			{
				if (shellItem == value)
				{
					return;
				}
				if (shellItem != null)
				{
					shellItem.PropertyChanged -= OnShellItemPropertyChanged;
				}
				shellItem = value;
				if (shellItem != null)
				{
					shellItem.PropertyChanged += OnShellItemPropertyChanged;
				}
				OnShellItemSet(shellItem);
			}
		}

		protected virtual void OnShellItemSet(ShellItem shellItem)
		{
			// Each section gets a bare controller that carries only its title, where MAUI makes a
			// section renderer for it; the section's page is not drawn but only given a handler
			// through ShowSectionPage.
			ViewControllers = shellItem?.Items.Select(section => (UIViewController)new UIViewController { Title = section.Title }).ToArray();
			OnCurrentItemChanged();
		}

		protected virtual void OnCurrentItemChanged()
		{
			if (shellItem?.CurrentItem != null)
			{
				SelectedIndex = shellItem.Items.IndexOf(shellItem.CurrentItem);
				ShowSectionPage(shellItem.CurrentItem);
			}
		}

		// The selected tab shows its section's page: made from its content template and given a handler.
		void ShowSectionPage(ShellSection section)
		{
			if (section.CurrentItem is IShellContentController content)
			{
				var mauiContext = (ShellContext as IViewHandler)?.MauiContext ?? ShellContext.Shell?.Handler?.MauiContext;
				Microsoft.Maui.Platform.PlatformPageHandler.Show(content.GetOrCreateContent(), mauiContext);
			}
		}

		void OnShellItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == ShellItem.CurrentItemProperty.PropertyName)
			{
				OnCurrentItemChanged();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && shellItem != null)
			{
				shellItem.PropertyChanged -= OnShellItemPropertyChanged;
			}
			base.Dispose(disposing);
		}
	}

	public class ShellRenderer : UIViewController, IShellContext, IViewHandler
	{
		Shell shell;
		IShellItemRenderer currentShellItemRenderer;

		public Shell Shell => shell;
		public bool AllowFlyoutGesture => shell?.FlyoutBehavior == FlyoutBehavior.Flyout;
		public IShellItemRenderer CurrentShellItemRenderer => currentShellItemRenderer;

		protected virtual IShellItemRenderer CreateShellItemRenderer(ShellItem item) => new ShellItemRenderer(this) { ShellItem = item };

		protected virtual void OnCurrentItemChanged()
		{
			var item = shell?.CurrentItem;
			if (item == currentShellItemRenderer?.ShellItem)
			{
				return;
			}
			currentShellItemRenderer?.Dispose();
			// The new item renderer is only kept here: unlike MAUI's Shell renderer, this one does
			// not add it as a child controller or put its view under its own.
			currentShellItemRenderer = item == null ? null : CreateShellItemRenderer(item);
		}

		string shownLocation;

		// Each navigation is written to the console (once: MAUI may report the first location twice while the Shell
		// gets its window); the page now shown (a pushed one too) has a handler.
		void OnShellNavigated(object sender, ShellNavigatedEventArgs e)
		{
			var location = e.Current?.Location?.OriginalString;
			if (location != shownLocation)
			{
				shownLocation = location;
				Console.WriteLine($"Shell: {location}");
			}
			Microsoft.Maui.Platform.PlatformPageHandler.Show(shell?.CurrentPage, MauiContext);
		}

		void OnShellPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (e.PropertyName == Shell.CurrentItemProperty.PropertyName)
			{
				OnCurrentItemChanged();
			}
		}

		// IViewHandler: the Shell is the virtual view, this controller's view the platform view.
		public IMauiContext MauiContext { get; private set; }
		public object PlatformView => View;
		public object ContainerView => null;
		public bool HasContainer { get => false; set { } }
		public IView VirtualView => shell;
		IElement IElementHandler.VirtualView => shell;

		public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

		public void SetVirtualView(IElement view)
		{
			if (shell != null)
			{
				shell.PropertyChanged -= OnShellPropertyChanged;
				shell.Navigated -= OnShellNavigated;
			}
			shell = (Shell)view;
			if (shell != null)
			{
				shell.PropertyChanged += OnShellPropertyChanged;
				shell.Navigated += OnShellNavigated;
			}
			OnCurrentItemChanged();
		}

		public void UpdateValue(string property)
		{
			if (property == Shell.CurrentItemProperty.PropertyName)
			{
				OnCurrentItemChanged();
			}
		}

		public void Invoke(string command, object args = null)
		{
		}

		public void DisconnectHandler()
		{
			if (shell != null)
			{
				shell.PropertyChanged -= OnShellPropertyChanged;
				shell.Navigated -= OnShellNavigated;
			}
			currentShellItemRenderer?.Dispose();
			currentShellItemRenderer = null;
		}

		public Size GetDesiredSize(double widthConstraint, double heightConstraint) => new Size(widthConstraint, heightConstraint);

		public void PlatformArrange(Rect frame) => View.Frame = new CoreGraphics.CGRect(frame.X, frame.Y, frame.Width, frame.Height);
	}
}

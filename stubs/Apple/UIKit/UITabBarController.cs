// Stands in for UIKit's tab bar controller: it holds its tabs (view controllers) and the selected one.
using Foundation;

namespace UIKit
{
	public class UITabBarItem : NSObject
	{
		public string Title { get; set; }
		public UIImage Image { get; set; }
		public string BadgeValue { get; set; }
	}

	public class UITabBar : UIView
	{
		public UITabBarItem[] Items { get; set; } = Array.Empty<UITabBarItem>();
		public UIColor BarTintColor { get; set; }
		public UIColor UnselectedItemTintColor { get; set; }
	}

	public class UITabBarController : UIViewController
	{
		UIViewController[] viewControllers = Array.Empty<UIViewController>();
		nint selectedIndex;

		public UITabBar TabBar { get; } = new UITabBar();

		public UIViewController[] ViewControllers
		{
			get => viewControllers;
			set
			{
				viewControllers = value ?? Array.Empty<UIViewController>();
				// Tab items are built fresh from each controller's Title here, whereas in UIKit
				// each view controller supplies its own TabBarItem.
				TabBar.Items = viewControllers.Select(vc => new UITabBarItem { Title = vc.Title }).ToArray();
				selectedIndex = viewControllers.Length == 0 ? -1 : Math.Clamp(selectedIndex, 0, viewControllers.Length - 1);
			}
		}

		public virtual nint SelectedIndex
		{
			get => selectedIndex;
			set
			{
				if (value >= 0 && value < viewControllers.Length)
				{
					selectedIndex = value;
				}
			}
		}

		public virtual UIViewController SelectedViewController
		{
			get => selectedIndex >= 0 && selectedIndex < viewControllers.Length ? viewControllers[selectedIndex] : null;
			set => SelectedIndex = Array.IndexOf(viewControllers, value);
		}
	}
}

// Stands in for Plugin.MauiMTAdmob (MTAdView, BannerSize, MTEventArgs): a banner view that holds its ad unit id and size and shows no ad.
using Microsoft.Maui.Controls;

namespace Plugin.MauiMTAdmob.Extra
{
	public enum BannerSize
	{
		StandardBanner,
		MediumRectangle,
		AnchoredAdaptive
	}

	public class MTEventArgs : EventArgs
	{
	}
}

namespace Plugin.MauiMTAdmob.Controls
{
	using Plugin.MauiMTAdmob.Extra;

	public class MTAdView : View
	{
		public static readonly BindableProperty AdsIdProperty =
			BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView), null);

		public static readonly BindableProperty AdSizeProperty =
			BindableProperty.Create(nameof(AdSize), typeof(BannerSize), typeof(MTAdView), BannerSize.StandardBanner);

		public string AdsId
		{
			get => (string)GetValue(AdsIdProperty);
			set => SetValue(AdsIdProperty, value);
		}

		public BannerSize AdSize
		{
			get => (BannerSize)GetValue(AdSizeProperty);
			set => SetValue(AdSizeProperty, value);
		}

		public event EventHandler AdsLoaded;

		public event EventHandler<MTEventArgs> AdsFailedToLoad;
	}
}

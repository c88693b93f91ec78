/*
 * Wraps a view whose XAML-declared children can be configured through four bindable properties: ad
 * visibility, ad unit id, height and banner size.
 */
using Plugin.MauiMTAdmob.Extra;

namespace LanvaNix._Common.Cells;

public partial class AdsCell : ContentView
{
    public AdsCell()
    {
        // Builds the child views declared in the paired XAML file.
        InitializeComponent();
    }

    /// <summary>
    /// Without an explicit default, ShowAds reads false, AdUnitId null and AdHeight 0 until set or
    /// bound.
    /// </summary>
    public static BindableProperty ShowAdsProperty = BindableProperty.Create(nameof(ShowAds), typeof(bool), typeof(AdsCell));
    public bool ShowAds
    {
        get => (bool)GetValue(ShowAdsProperty);
        set => SetValue(ShowAdsProperty, value);
    }

    public static BindableProperty AdUnitIdProperty = BindableProperty.Create(nameof(AdUnitId), typeof(string), typeof(AdsCell));
    public string AdUnitId
    {
        get => (string)GetValue(AdUnitIdProperty);
        set => SetValue(AdUnitIdProperty, value);
    }

    public static BindableProperty AdHeightProperty = BindableProperty.Create(nameof(AdHeight), typeof(int), typeof(AdsCell));
    public int AdHeight
    {
        get => (int)GetValue(AdHeightProperty);
        set => SetValue(AdHeightProperty, value);
    }


    /// <summary>
    /// Only AdSize gets an explicit default, StandardBanner.
    /// </summary>
    public static BindableProperty AdSizeProperty = BindableProperty.Create(nameof(AdSize), typeof(BannerSize), typeof(AdsCell), BannerSize.StandardBanner);
    public BannerSize AdSize
    {
        get => (BannerSize)GetValue(AdSizeProperty);
        set => SetValue(AdSizeProperty, value);
    }
}

/*
 * Binds the media view to its view model. OnPageLoaded runs once at construction, and Load runs on
 * every appearance with both the Shell navigation bar and the tab bar hidden.
 */
namespace LanvaNix.Features;

public partial class ViewMediaPage : ContentPage
{
    protected ViewMediaPageViewModel ViewModel { get; set; }

    public ViewMediaPage(ViewMediaPageViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, false);

        ViewModel.Load();
    }
}

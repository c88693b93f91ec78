/*
 * A page that shows the Shell navigation bar and hides the tab bar each time it appears, and can
 * be bound to an injected view model.
 */
namespace LanvaNix.Features.WebView;

public partial class WebViewPage : ContentPage
{
    public WebViewPage()
    {
        InitializeComponent();
    }

    public WebViewPage(WebViewViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, true);
        Shell.SetTabBarIsVisible(this, false);
    }
}

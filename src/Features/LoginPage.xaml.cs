/*
 * Content page that binds its injected view model and notifies it once on construction and again
 * on every appearance.
 */
namespace LanvaNix.Features;

public partial class LoginPage : ContentPage
{
	protected LoginViewModel viewModel;
    public LoginPage(LoginViewModel viewModel)
	{
        InitializeComponent();

        BindingContext = viewModel;
        this.viewModel = viewModel;
        this.viewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Runs each time the page appears, unlike OnPageLoaded, which the constructor calls once
        // per page instance.
        viewModel.LoadLoginPage();
    }
}

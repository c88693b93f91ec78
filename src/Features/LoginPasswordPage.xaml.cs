/*
 * Password sign-in page on the shared LoginViewModel; each time it appears it calls
 * LoadPasswordPage rather than Load.
 */
namespace LanvaNix.Features;

public partial class LoginPasswordPage : ContentPage
{
    protected LoginViewModel viewModel;

    public LoginPasswordPage(LoginViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        viewModel.LoadPasswordPage();
    }
}

/*
 * Create-account page on the shared LoginViewModel; it binds the view model and calls Load on
 * every appearance.
 */
namespace LanvaNix.Features;

public partial class CreateAccountPage : ContentPage
{
    protected LoginViewModel viewModel;

    public CreateAccountPage(LoginViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        this.viewModel = viewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        viewModel.Load();
    }
}

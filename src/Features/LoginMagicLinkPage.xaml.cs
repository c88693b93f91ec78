/*
 * Login page that binds the supplied view model for XAML bindings and keeps it for subclasses.
 */
using LanvaNix._Common.Cells.Components;

namespace LanvaNix.Features;

public partial class LoginMagicLinkPage : ContentPage
{
    protected LoginViewModel viewModel;
    public LoginMagicLinkPage(LoginViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        this.viewModel = viewModel;
    }
}

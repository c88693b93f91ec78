/*
 * Account page bound to its view model through the base page; each time it appears it hides
 * Shell's navigation bar and shows the tab bar.
 */
using LanvaNix._Common;

namespace LanvaNix.Features.Account;

public partial class AccountPage : MauiContentPage<AccountViewModel>
{
    public AccountPage(AccountViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, true);
    }
}

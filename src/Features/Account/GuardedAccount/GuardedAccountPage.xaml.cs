/*
 * Guarded account page bound to its view model through the base page; each time it appears it
 * hides both Shell's navigation bar and its tab bar.
 */
using LanvaNix._Common;

namespace LanvaNix.Features.Account.GuardedAccount;

public partial class GuardedAccountPage : MauiContentPage<GuardedAccountViewModel>
{
    public GuardedAccountPage(GuardedAccountViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, false);
    }
}

/*
 * Roster member details page bound through the base page; each time it appears it hides Shell's
 * navigation and tab bars.
 */
using LanvaNix._Common;

namespace LanvaNix.Features.Roster;

public partial class RosterMemberDetailsPage : MauiContentPage<RosterMemberDetailsViewModel>
{
    public RosterMemberDetailsPage(RosterMemberDetailsViewModel viewModel)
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

/*
 * Hosts TeamNotificationsViewModel under the localized team-notification title. Every appearance
 * re-applies the page's Shell state: the navigation bar is shown and the tab bar is hidden.
 */
using LanvaNix._Common;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features.Settings;

public partial class TeamNotificationsPage : MauiContentPage<TeamNotificationsViewModel>
{
    public TeamNotificationsPage(TeamNotificationsViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();

        Title = AppResources.TeamNotification;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, true);
        Shell.SetTabBarIsVisible(this, false);
    }
}

/*
 * Hosts the settings list for SettingsViewModel under a localized title. Each time the page
 * appears, it shows the Shell navigation bar and hides the tab bar.
 */
using LanvaNix._Common;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features.Settings;

public partial class SettingsPage : MauiContentPage<SettingsViewModel>
{
    public SettingsPage(SettingsViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();

        Title = AppResources.Settings;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, true);
        Shell.SetTabBarIsVisible(this, false);
    }
}

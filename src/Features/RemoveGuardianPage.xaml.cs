/*
 * Hides the tab bar, shows the nav bar and installs a single Remove toolbar item bound to the view
 * model's remove command; checkbox changes hand the row's view item to its own Action.
 */
using CommunityToolkit.Maui.Core;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;

namespace LanvaNix.Features;

public partial class RemoveGuardianPage : MauiContentPage<RemoveGuardianViewModel>
{
    public RemoveGuardianPage(RemoveGuardianViewModel viewModel)
        : base(viewModel)
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);

        UpdateTitle();
    }

    public virtual void UpdateTitle()
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            // Clearing first keeps each reappearance from stacking another Remove button.
            ToolbarItems?.Clear();
            ToolbarItems?.Add(new ToolbarItem
            {
                Text = AppResources.Remove,
                Command = ViewModel.RemoveGuardianCommand
            });

            Title = AppResources.RemoveGuardian;
        });
    }

    protected virtual void CheckBox_CheckedChanged(object? sender, CheckedChangedEventArgs e)
    {
        // Checkboxes whose binding context is not a RemoveGuardianViewItem are ignored.
        if (sender is CheckBox checkBox && checkBox.BindingContext is RemoveGuardianViewItem viewItem)
        {
            viewItem?.Action?.Invoke(viewItem);
        }
    }
}

/*
 * Each time the page appears, it hides the shell tab bar, shows the nav bar, then queues a
 * main-thread update that sets the title and a single toolbar button bound to the view model's
 * send-invite command.
 */
using Microsoft.Maui.ApplicationModel;
using LanvaNix._Common;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features;

public partial class AddAGuardianPage : MauiContentPage<AddAGuardianViewModel>
{
    public AddAGuardianPage(AddAGuardianViewModel viewModel) : base(viewModel)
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
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // Clearing first stops repeated appearances from stacking duplicate invite buttons.
            ToolbarItems?.Clear();

            ToolbarItems?.Add(new ToolbarItem
            {
                Text = AppResources.SendInvite,

                Command = ViewModel.SendInviteCommand
            });

            Title = AppResources.AddGuardian;
        });
    }
}

/*
 * Shows the add-team screen bound to an injected view model, hiding the shell tab bar and calling
 * the view model's Load each time the page appears.
 */
using LanvaNix.Services;
using Microsoft.Maui.Controls;

namespace LanvaNix.Features;

public partial class AddTeamPage : ContentPage
{
    protected AddTeamViewModel ViewModel { get; set; }

    public AddTeamPage(AddTeamViewModel viewmodel)
    {
        InitializeComponent();

        this.ViewModel = viewmodel;

        this.BindingContext = viewmodel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);

        // OnAppearing fires on every return to the page, so Load runs again each time, not only on
        // first display.
        ViewModel.Load();
    }
}

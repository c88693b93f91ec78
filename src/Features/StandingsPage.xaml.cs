/*
 * Binds the standings page to its view model. OnPageLoaded runs once at construction, and LoadPage
 * runs on every appearance with the Shell tab bar hidden.
 */
namespace LanvaNix.Features;

public partial class StandingsPage : ContentPage
{
    protected StandingsViewModel ViewModel { get; set; }

    public StandingsPage(StandingsViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
        ViewModel?.LoadPage();
    }
}

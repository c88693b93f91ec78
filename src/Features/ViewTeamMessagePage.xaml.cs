/*
 * Binds the team message view to its view model. OnPageLoaded runs once at construction, and Load
 * runs on each appearance with the tab bar hidden.
 */
namespace LanvaNix.Features;

public partial class ViewTeamMessagePage : ContentPage
{
    protected ViewTeamMessageViewModel ViewModel { get; set; }

    public ViewTeamMessagePage(ViewTeamMessageViewModel viewModel)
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
        ViewModel.Load();
    }
}

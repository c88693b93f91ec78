/*
 * Binds the team news list to TeamNewsViewModel. OnPageLoaded runs once at construction, while
 * Load runs on every appearance, so the list is rebuilt each time the page shows.
 */
namespace LanvaNix.Features;

public partial class TeamNewsPage : ContentPage
{
    protected TeamNewsViewModel ViewModel { get; set; }

    public TeamNewsPage(TeamNewsViewModel viewModel)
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

/*
 * Binds the page to its view model, tells the view model once at construction that the page
 * loaded, then hides the tab bar and reloads on every appearance.
 */
using LanvaNix._Common;

namespace LanvaNix.Features;

public partial class TeamNewsArticlePage : ContentPage
{
    protected TeamNewsArticleViewModel ViewModel { get; set; }

    public TeamNewsArticlePage(TeamNewsArticleViewModel viewModel)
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

        // This runs on each appearance, so returning to the page loads it again.
        ViewModel.Load();
    }
}

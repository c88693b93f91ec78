/*
 * Page bound to a TeamMessagesViewModel, hiding the Shell tab bar and reloading the view model
 * whenever it is shown.
 */
namespace LanvaNix.Features;

public partial class TeamMessagesPage
{
    protected TeamMessagesViewModel ViewModel { get; set; }

    public TeamMessagesPage(TeamMessagesViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
        ViewModel = viewModel;
        // Runs once per page instance, unlike Load in OnAppearing, which repeats each time the
        // page shows.
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Shell.SetTabBarIsVisible(this, false);
        ViewModel.Load();
    }
}

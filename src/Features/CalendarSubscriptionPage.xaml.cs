/*
 * Calendar subscription page: the constructor binds the view model and calls OnPageLoaded once. On
 * every appearance it hides Shell's navigation and tab bars and calls Load again.
 */
namespace LanvaNix.Features;

public partial class CalendarSubscriptionPage : ContentPage
{
    protected CalendarSubscriptionViewModel ViewModel { get; set; }

    public CalendarSubscriptionPage(CalendarSubscriptionViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
        ViewModel = viewModel;
        ViewModel.OnPageLoaded();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetNavBarIsVisible(this, false);
        Shell.SetTabBarIsVisible(this, false);

        ViewModel.Load();
    }
}

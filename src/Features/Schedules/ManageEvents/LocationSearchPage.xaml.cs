/*
 * Code-behind for a location search page that registers itself as its view model's ViewManager so
 * the view model can call back for a subvenue bottom sheet and a name prompt. Each appearance
 * hides the tab bar, sets dark status-bar content and reloads the view model; every text change
 * sends the trimmed query to the view model.
 */
using LanvaNix.Services;

namespace LanvaNix.Features.Schedules.ManageEvents;

public partial class LocationSearchPage : ContentPage
{
	protected LocationSearchViewModel ViewModel { get; set; }

    protected CommunityToolkit.Maui.Behaviors.StatusBarBehavior StatusBar { get; set; }

    public LocationSearchPage(LocationSearchViewModel vm)
    {
        InitializeComponent();

        BindingContext = vm;
        ViewModel = vm;
        ViewModel.ViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);

        statusBar.StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent;

        ViewModel?.LoadPage();
    }

    private void SearchBar_TextChanged(object sender, TextChangedEventArgs e)
    {
        // A null Text reaches PerformSearch as null rather than an empty string.
        ViewModel.PerformSearch(searchBar.Text?.Trim());
    }

    public async virtual Task ShowSubvenuesAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(subvenuesBottomSheet.OpenBottomSheetAsync);
    }

    public async virtual Task AddSubVenueAsync()
    {
		await MainThread.InvokeOnMainThreadAsync(async () =>
		{
            // When the prompt is cancelled, result is null and is passed to AddSubVenue as is.
            string result = await DisplayPromptAsync(LocalizationResourceManager.Instance["LocationDetail"].ToString(), string.Empty, "OK", "Cancel");
            ViewModel?.AddSubVenue(result);
        });
    }
}

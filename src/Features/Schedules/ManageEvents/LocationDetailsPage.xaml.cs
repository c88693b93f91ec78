/*
 * Shows a place on a map with a pin and a collapsible bottom panel of sub-venues, and passes a
 * prompted sub-venue name to its view model. The constructor sets the view model as the binding
 * context and registers this page as its ViewManager. OnAppearing adjusts the shell bars and asks
 * the view model to load.
 */
using LanvaNix._Common;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;


namespace LanvaNix.Features.Schedules.ManageEvents;

public partial class LocationDetailsPage : ContentPage
{
	public LocationDetailsViewModel ViewModel { get; set; }

    bool isInitialized = false;

    public LocationDetailsPage(LocationDetailsViewModel vm)
    {
        InitializeComponent();
        BindingContext = vm;
        ViewModel = vm;
        ViewModel.ViewManager = this;
        // Starts with the sub-venue list shown, which matches the expanded panel state.
        subVanuesContainer.IsVisible = true;
    }
    public virtual void UpdateMapView(GooglePlaceDetails placeDetail)
    {
        // Set the map's initial position
        if (ViewModel?.GooglePlaceDetails?.Geometry is not null && ViewModel.GooglePlaceDetails.Geometry.Location is not null )
        {
            var location = ViewModel.GooglePlaceDetails.Geometry.Location;
            var mapCenter = new Location(location.Lat, location.Lng);
            // Zooms to a span of 0.0035 degrees of latitude and longitude around the place.
            var mapSpan = new MapSpan(mapCenter, 0.0035, 0.0035);
            mapView.MoveToRegion(mapSpan);
            // Converts the screen height to device-independent units and leaves 370 for the
            // expanded bottom panel. For example, 2400 px at density 3 gives 800 - 370 = 430.
            mapView.HeightRequest = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density - 370;
            // Add a pin at the current location
            var pin = new Pin
            {
                Type = PinType.Place,
                Location = new Location(location.Lat, location.Lng),
                Label = placeDetail.name
            };
            mapView.Pins.Add(pin);
        }
       
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);
        statusBar.StatusBarStyle = CommunityToolkit.Maui.Core.StatusBarStyle.DarkContent;
        // Runs on every appearance, including when navigating back to this page.
        ViewModel?.LoadPage();
    }

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // Toggles between collapsed (100) and expanded (370). Any height other than 100 collapses
        // the panel.
        if (bottomContainer.HeightRequest == 100)
        {
            bottomContainer.HeightRequest = 370;
            subVanuesContainer.IsVisible = true;
            bottomViewArrowImage.Source = ImageResourceManager.Instance.ChevronCompactDown;
        }
        else
        {
            bottomContainer.HeightRequest = 100;
            subVanuesContainer.IsVisible = false;
            bottomViewArrowImage.Source = ImageResourceManager.Instance.ChevronCompactUp;
        }
    }

    public virtual async Task AddSubVenueAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(async () =>
        {
            // The result is null if the prompt is cancelled, and it is passed on unchanged.
            string result = await DisplayPromptAsync(LocalizationResourceManager.Instance["LocationDetail"].ToString(), string.Empty);

            this.ViewModel.AddSubVenue(result);
        });
    }
}

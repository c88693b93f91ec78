/*
 * Drives a team details page whose view model is handed this page as its view manager at
 * construction. When the page loads, it hides the Shell tab bar and picks grid row heights based
 * on whether ads are shown. ShowAttendeeBottomViewAsync opens the attendees bottom sheet on the
 * main thread.
 */
using Plugin.MauiMTAdmob.Controls;
using Plugin.MauiMTAdmob.Extra;
using LanvaNix._Common;

namespace LanvaNix.Features;

public partial class TeamDetailsPage : MauiContentPage<TeamDetailsViewModel>
{
    public TeamDetailsPage(TeamDetailsViewModel viewModel): base(viewModel)
	{
		InitializeComponent();
        ViewModel.ViewManager = this;
	}
    protected override void OnPageLoaded()
    {
        base.OnPageLoaded();
        Shell.SetTabBarIsVisible(this, false);

        var withAds = new RowDefinitionCollection
        {
            new RowDefinition { Height = new GridLength(96) },
            new RowDefinition { Height = new GridLength(30) },
            new RowDefinition { Height = new GridLength(30) },
            new RowDefinition { }, // Take remaining space
            new RowDefinition { Height = new GridLength(50) },
            new RowDefinition { Height = new GridLength(50) }
        };

        var withoutAds = new RowDefinitionCollection
        {
            new RowDefinition { Height = new GridLength(96) },
            new RowDefinition { Height = new GridLength(30) },
            new RowDefinition { Height = new GridLength(30) },
            new RowDefinition { }, // Take remaining space
            new RowDefinition { Height = new GridLength(0) },
            new RowDefinition { Height = new GridLength(50) }
        };

        if (gridContentView is not null)
        {
            // The two layouts differ only in the fifth row, which is 50 high with ads and 0
            // without. A null AdsManager counts as no ads.
            gridContentView.RowDefinitions = ViewModel.AdsManager?.ShowAds ?? false ? withAds : withoutAds;
        }
    }

    public virtual async Task ShowAttendeeBottomViewAsync()
    {
        // Marshalling onto the main thread lets callers on any thread open the sheet.
        await MainThread.InvokeOnMainThreadAsync(attendeesBottomSheet.OpenBottomSheetAsync);
    }

    private void MTAdViewAdsLoaded(object sender, EventArgs e)
    {
    }

    private void MTAdViewAdsFailedToLoad(object sender, MTEventArgs e)
    {
    }
}

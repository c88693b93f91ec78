/*
 * Acts as the view for creating or editing a team. The constructor binds the injected view model
 * and gives it this page as ViewManager, so the view model can call the public methods to open or
 * close the age-group and sports bottom sheets, show the empty-location view and set the title.
 * OnAppearing hides the tab bar and asks the view model to refresh its data. Every UI change runs
 * on the main thread.
 */
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Maui.Layouts;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

public partial class CreateTeamPage : ContentPage
{
    protected CreateTeamViewModel ViewModel { get; set; }

    public CreateTeamPage(CreateTeamViewModel viewmodel)
    {
        InitializeComponent();
        ViewModel = viewmodel;

        BindingContext = viewmodel;
        // Gives the view model a back-reference, so its logic can drive the bottom sheets, toolbar
        // and title below.
        ViewModel.ViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);

        // These calls run on every appearance, not only the first, so returning to this page
        // reloads the data.
        ViewModel?.LoadPage();
        ViewModel?.UpdateLocationItems();
        ViewModel?.UpdateTeamColor();
    }

    #region Public methods
    #region IBasePage methods
    public virtual async Task ShowAgeGroupsBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(ageGroupsBottomSheet.OpenBottomSheetAsync);
    }

    public virtual async Task DismissAgeGroupsBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(ageGroupsBottomSheet.CloseBottomSheetAsync);
    }

    public virtual async Task ShowSportsBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(sportsBottomSheet.OpenBottomSheetAsync);
    }

    public virtual async Task DismissSportsBottomViewAsync()
    {
        await MainThread.InvokeOnMainThreadAsync(sportsBottomSheet.CloseBottomSheetAsync);
    }

    public virtual void ShowOrHideCellItem(bool show)
    {
        // The call is queued and not awaited, so this method returns before the visibility
        // changes.
        MainThread.BeginInvokeOnMainThread(()=>
        {
            emptyLocationItemView.IsVisible=show;
        });
    }

    public virtual void UpdateTitle(LanvaNix.Services.Model.TSTeam? team)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            #region Toolbar items
            // A null team means create mode, so the button reads Create; otherwise it reads
            // Update.
            var saveText = team is null 
                ? LanvaNix.Resources.Strings.AppResources.Create 
                : LanvaNix.Resources.Strings.AppResources.Update;

                ToolbarItems.Add(new ToolbarItem()
                { 
                    Text = saveText,
                    Command = ViewModel.SaveTeamCommand
                });
            #endregion
            
            Title = team is null 
                ? LanvaNix.Resources.Strings.AppResources.CreateTeam 
                : string.Format(LanvaNix.Resources.Strings.AppResources.EditTeamName, team?.Name);

        });
    }
    #endregion
    #endregion
}

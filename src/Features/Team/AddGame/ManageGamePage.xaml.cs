/*
 * Backs the page for creating or editing a game. It hands itself to its view model as ViewManager,
 * so the view model can open and close the time zone and game status bottom sheets and rebuild the
 * toolbar and title. Each time the page appears, it hides the tab bar, shows the nav bar, loads
 * the page and refreshes the location items. The duration, opponent and arrival time commands each
 * open a bottom sheet and close it again when that sheet's selection view raises Close.
 */
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix.Features.AddGame;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using Event = LanvaNix.Services.Models.Event;

namespace LanvaNix.Features.Team.AddGame;

public partial class ManageGamePage : BaseContentPage
{
    #region Properties
    protected ManageGameViewModel ViewModel { get; set; }

    public ManageGamePage(ManageGameViewModel viewModel)
    {
        InitializeComponent();

        ViewModel = viewModel;
        BindingContext = viewModel;
        // The view model reaches this page's public methods through ViewManager.
        ViewModel.ViewManager = this;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        Shell.SetTabBarIsVisible(this, false);
        Shell.SetNavBarIsVisible(this, true);
        // This runs on every appearance, so coming back to the page reloads it and its location
        // items again.
        ViewModel.LoadPage();
        ViewModel.UpdateLocationItems();
    }
    #endregion

    #region Duration Commands and Events
    [RelayCommand]
    private async Task SelectDuration()
    {
        // Removing the handler before adding it keeps one subscription, however often the command
        // runs. Otherwise each opening would add another close handler.
        this.durationSelectionView.Close -= DurationSelection_Close;
        this.durationSelectionView.Close += DurationSelection_Close;
        await this.durationWrapper.OpenBottomSheetAsync();
    }

    private async void DurationSelection_Close(object sender, EventArgs e)
    {
        await this.durationWrapper.CloseBottomSheetAsync();
    }
    #endregion

    #region Opponent Commands and Events
    [RelayCommand]
    private async Task SelectOpponent()
    {
        this.opponentSelectionView.Close -= OpponentSelection_Close;
        this.opponentSelectionView.Close += OpponentSelection_Close;
        await this.opponentWrapper.OpenBottomSheetAsync();
    }

    private async void OpponentSelection_Close(object sender, EventArgs e)
    {
        await this.opponentWrapper.CloseBottomSheetAsync();
    }
    #endregion

    #region ArrivalTime Commands and Events
    [RelayCommand]
    private async Task SelectArrivalTime()
    {
        this.arrivalTimeSelectionView.Close -= ArrivalTimeSelection_Close;
        this.arrivalTimeSelectionView.Close += ArrivalTimeSelection_Close;
        await this.arrivalTimeWrapper.OpenBottomSheetAsync();
    }

    private async void ArrivalTimeSelection_Close(object sender, EventArgs e)
    {
        await this.arrivalTimeWrapper.CloseBottomSheetAsync();
    }
    #endregion

    #region Public-Facing Methods
    public virtual async Task ShowTimeZoneBottomView()
    {
        // The sheet is opened on the main thread, so this can be called from any thread.
        await MainThread.InvokeOnMainThreadAsync(this.timeZonesBottomSheet.OpenBottomSheetAsync);
    }

    public virtual async Task DismissTimeZoneBottomView()
    {
        await MainThread.InvokeOnMainThreadAsync(this.timeZonesBottomSheet.CloseBottomSheetAsync);
    }

    public virtual void UpdateTitle(Event item)
    {
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // A null item means a new game: the button reads "Add" and runs CreateGameCommand.
            // Otherwise it reads "Update" and runs EditGameCommand.
            var buttonTitle = item == null ? this.ViewModel.AppResourceManager["Add"].ToString() : this.ViewModel.AppResourceManager["Update"].ToString();
            this.ToolbarItems?.Clear();
            this.ToolbarItems?.Add(new ToolbarItem()
            {
                Text = buttonTitle,
                Command = (item == null) ? ViewModel.CreateGameCommand : ViewModel.EditGameCommand
            });

            Title = item == null ? this.ViewModel.AppResourceManager["NewGame"].ToString() : this.ViewModel.AppResourceManager["EditGame"].ToString();

            // This checks ViewModel.Event, not item. It only ever hides the row here and never
            // shows it again.
            if(ViewModel.Event == null)
            {
                this.gameStatusItemView.IsVisible = false;
            }

            // A null view model or event gives false, which hides the row.
            this.affiliatedGameStatusItemView.IsVisible = ViewModel?.IsEditGame == true && ViewModel?.Event?.IsAffiliated == true;
        });
    }

    public virtual void GameStatusItemTapped(object sender, TappedEventArgs e)
    {
        // The returned task isn't awaited, so this returns before the sheet has closed.
        MainThread.InvokeOnMainThreadAsync(this.gameStatusWrapper.CloseBottomSheetAsync);
    }

    public virtual void ShowGameStatusBottomView()
    {
        MainThread.InvokeOnMainThreadAsync(this.gameStatusWrapper.OpenBottomSheetAsync);
    }

    public virtual void CloseGameStatusBottomView()
    {
        MainThread.InvokeOnMainThreadAsync(this.gameStatusWrapper.CloseBottomSheetAsync);
    }
    #endregion
}

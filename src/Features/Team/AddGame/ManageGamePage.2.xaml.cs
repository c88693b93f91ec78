/*
 * Opens three picker pages for a game's duration, opponent and arrival time. Each command returns
 * early when ViewModel is null; otherwise it wraps the view model's options and current selection
 * in a selection model and passes it through Shell navigation under the target page's
 * VIEW_MODEL_KEY.
 */
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix.Common.ViewModel.Cell;
using LanvaNix.Common.ViewModel.TimeZoneSelector;
using LanvaNix.Features.AddGame;
using LanvaNix.Features.AddGame.AddGameVote;
using LanvaNix.Features.AddGame.ManageGamePage;
using LanvaNix.Features.Common.Models;
using LanvaNix.Features.Location.LocationDetails;
using LanvaNix.Features.Location.LocationSearch;
using LanvaNix.Features.Team.AddGame.AddGameVote.CellView;
using LanvaNix.Features.Team.AddGame.ManageGamePage.CellView;
using LanvaNix.Features.Team.AddGame.ManageGamePage.CellView.AdditionalDetails;
using LanvaNix.Features.Team.AddGame.ManageGamePage.CellView.Opponent;
using LanvaNix.Features.Team.AddGame.Models;
using LanvaNix.Features.Team.AddGame.Services;
using LanvaNix.Helpers;
using System.Collections.ObjectModel;

namespace LanvaNix.Features.Team.AddGame;

/// <summary>
/// Manage game
/// This will allow to create or edit a game
/// </summary>
public partial class ManageGamePage : BaseContentPage
{
    #region Duration

    /// <summary>
    /// The toolkit's source generator exposes this method as SelectDurationCommand for XAML
    /// bindings, and likewise for the other two commands.
    /// </summary>
    [RelayCommand]
    async Task SelectDuration()
    {
        if (ViewModel is null)
            return;
        var vm = new GameDurationSelectionModel(ViewModel.DurationOptions, ViewModel.SelectedDuration);
        await Shell.Current.GoToAsync($"{nameof(GameDurationSelectionPage)}", new Dictionary<string, object> { { GameDurationSelectionPage.VIEW_MODEL_KEY, vm } });
    }
    #endregion

    #region Opponent

    [RelayCommand]
    async Task SelectOpponent()
    {
        if (ViewModel is null)
            return;
        // Copying Opponents into a new collection means adding or removing entries in the picker
        // leaves the view model's own list unchanged, though the TeamSelector items themselves are
        // shared.
        var vm = new TeamSelectionsModel(new ObservableCollection<TeamSelector>(ViewModel.Opponents.ToList()), ViewModel.SelectedOpponent);
        await Shell.Current.GoToAsync($"{nameof(MyTeamSelectionsPage)}", new Dictionary<string, object> { { MyTeamSelectionsPage.VIEW_MODEL_KEY, vm } });
    }
    #endregion

    #region ArrivalTime

    [RelayCommand]
    async Task SelectArrivalTime()
    {
        if (ViewModel is null)
            return;
        var vm = new ArrivalTimeSelectionModel(ViewModel.ArrivalTimes, ViewModel.SelectedTimeBeforeGame);
        await Shell.Current.GoToAsync($"{nameof(ArrivalTimeSelectionPage)}", new Dictionary<string, object> { { ArrivalTimeSelectionPage.VIEW_MODEL_KEY, vm } });
    }
    #endregion

    public ManageGamePage()
    {
        // Builds the controls declared in XAML, so it must run before any code touches named
        // elements.
        InitializeComponent();
    }
}

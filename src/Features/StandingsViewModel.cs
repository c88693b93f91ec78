/*
 * Loads the current season's standings for the team passed in by navigation and turns them into a
 * single grid cell of team names and stat columns. LoadPageAsync picks the current season and
 * subseason, fetches the standings through TeamService, then calls SetStandings, which relies on
 * standings and Items already being set. Stat columns follow the key order of the first team's
 * Data dictionary, and every team's values are read by the same index.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Library.Exceptions;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

[QueryProperty(nameof(TeamInfo), nameof(TeamInfo))]
public partial class StandingsViewModel : BaseViewModel
{
    [ObservableProperty]
    private string teamName;

    [ObservableProperty]
    private ObservableCollection<ViewItem> items;

    /// <summary>
    /// Holds the last fetched result, and SetStandings reads it, so it must be assigned before that
    /// call.
    /// </summary>
    protected List<Standings> standings;

    /// <summary>
    /// Row heights that SetStandings adds together to size the cell.
    /// </summary>
    protected const int TEAM_HEIGHT = 51;
    protected const int HEADER_HEIGHT = 48;
    protected const int STAT_TITLE_HEIGHT = 30;

    public TeamInfo TeamInfo{ get; set; }
    protected TeamService TeamService { get; }
    

    public StandingsViewModel(TeamService teamService)
    {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
    }

    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        TeamName = TeamInfo?.Name;
        Items = new ObservableCollection<ViewItem>();

        Season season = TeamInfo?.Seasons?.FirstOrDefault(x => x.Current);
        int? scheduleId = season?.Subseasons?.FirstOrDefault(x => x.Current)?.Id;
        int? teamId = season?.SeasonTeamId;

        // Both ids come from the season marked Current, so if no season or subseason is current,
        // the page fails with a user-facing error instead of loading.
        if(!scheduleId.HasValue || !teamId.HasValue)
        {
            throw new UserFriendlyException("Unable to Load Standings", "Team standings data for the current season was unable to be loaded.", null);
        }

        standings = await TeamService.GetStandingsAsync(scheduleId.Value, teamId.Value);

        // A null result leaves Items empty rather than failing.
        if(standings != null)
        {
            SetStandings();
        }
    }

    
    protected virtual void SetStandings()
    {
        ObservableCollection<PlayerStatsHeaderModel> playersNames = new ObservableCollection<PlayerStatsHeaderModel>
        {
            new PlayerStatsHeaderModel()
            {
                HeaderTitle = AppResources.Teams,
            },
        };

        foreach (Standings item in standings ?? new List<Standings>())
        {
            // The names column holds a header cell first, then one entry per team in service
            // order, which matches the row order of each stat column.
            playersNames.Add((PlayerStatsHeaderModel)new PlayerNameModel()
            {
                PlayersFirstName = item.TeamInstanceName,
            });
        }

        List<PlayerStatsListModel> statsList = new List<PlayerStatsListModel>();

        Standings standingsStats = standings?.FirstOrDefault();
        var statsHeader = standingsStats?.Data ?? new Dictionary<string,object>();

        // Builds one column per key in the first team's Data, so with three keys and four teams
        // this makes three columns of five cells each, a title plus four values.
        for (int i = 0; i < statsHeader.Count; i++)
        {
            //Set team standings stats for only the Title Header in the team standings module
            List<PlayerStatsHeaderModel> standingHeaders = new List<PlayerStatsHeaderModel>
            {
                new PlayerStatsHeaderModel()
                {
                    HeaderTitle = statsHeader?.ElementAt(i).Key,
                },
            };

            //Populating teams stats for each team row in standings module list
            foreach (Standings item in standings ?? new List<Standings>())
            {
                // Values are matched to titles by position, not by key.
                standingHeaders.Add(new PlayerStatModel()
                {
                    PlayerStat = item.Data?.ElementAt(i).Value.ToString(),
                });
            }

            statsList.Add(new PlayerStatsListModel()
            {
                StatsList = new ObservableCollection<PlayerStatsHeaderModel>(standingHeaders),
            });
        }

        //Calculates the height of the list for the standings contents
        //Multiplies the # of teams * TEAM_HEIGHT to calculate overall height
        int height = (standings?.Count ?? 0) * TEAM_HEIGHT + HEADER_HEIGHT + STAT_TITLE_HEIGHT;

        // For example, 10 teams give 10 * 51 + 48 + 30 = 588 as the height request.
        Items.Add(new PlayerStatsModuleCellModel()
        {
            StatModuleTitle = standingsStats?.ContainerName,
            HeightRequest = height,
            PlayersNamesItems = new ObservableCollection<PlayerStatsHeaderModel>(playersNames),
            PlayersStatsItems = new ObservableCollection<PlayerStatsListModel>(statsList),
        });
    }

    [RelayCommand]
    protected virtual void NavigateBack()
    {
        // Returns to the previous page through the base class's Navigation.
        Navigation.NavigateBack();
    }

}

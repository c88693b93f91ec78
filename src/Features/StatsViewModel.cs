/*
 * Loads a team's stat modules, team stats, player stats and roster for the current season, then
 * reshapes them into rows for a player-stats table and a team-versus-opponent list. The TeamInfo
 * query property must be set before LoadPageAsync runs, because it supplies the team, season and
 * team-instance ids, and its Id is read without a null check. LoadPageAsync awaits each fetch in
 * turn into protected fields. SetPlayerStats and SetTeamStats then read those fields and build the
 * cached lists that back Items and TeamItems. ReloadStats later swaps Items between the two cached
 * lists according to IsOnTeamStats.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

[QueryProperty(nameof(TeamInfo), "TeamInfo")]
public partial class StatsViewModel : BaseViewModel
{
    /// <summary>
    /// Filled during navigation through the QueryProperty attribute under the "TeamInfo" key.
    /// </summary>
    public TeamInfo? TeamInfo { get; set; }

    [ObservableProperty]
    string teamName;

    /// <summary>
    /// Bound list. After a load it holds player stats, and ReloadStats replaces it with whichever
    /// cached list IsOnTeamStats selects.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<ViewItem> items;
    [ObservableProperty]
    ObservableCollection<ViewItem> teamItems;
    /// <summary>
    /// When false, ReloadStats shows player stats. LoadPageAsync resets it to false on every load.
    /// </summary>
    [ObservableProperty]
    bool isOnTeamStats;

    /// <summary>
    /// Raw data filled by LoadPageAsync. The builder methods read it, so they must run after the
    /// fetches.
    /// </summary>
    protected List<StatModules> statModules;
    protected List<Stat> playerStats;
    protected TeamStats teamStats;

    /// <summary>
    /// Built lists are cached so ReloadStats can switch views without fetching again.
    /// </summary>
    protected List<TeamStatsModel> teamStatsItems;
    protected List<PlayerStatsModuleCellModel> playerStatsItems;
    protected TeamInstanceRoster teamRoster;
    protected TeamService TeamService { get; }
    protected RosterService RosterService { get; }

    /// <summary>
    /// Both services are required, and a null one throws at construction.
    /// </summary>
    public StatsViewModel(TeamService teamService, RosterService rosterService)
    {
        this.TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        this.RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));
    }

    protected override async Task LoadPageAsync(BaseViewModel<NullDataReloadOptions>.PageLoadArgs loadArgs)
    {
        TeamName = this.TeamInfo?.Name;
        IsOnTeamStats = false;

        // If there is no current season or subseason, the ids fall back to 0, and 0 is still
        // passed to the services.
        var currentseason = this.TeamInfo?.Seasons?.FirstOrDefault(x => x.Current);
        int seasonId = currentseason?.Subseasons?.FirstOrDefault(x => x.Current)?.Id ?? 0;
        int teamInstanceId = currentseason?.SeasonTeamId ?? 0;

        // Modules are fetched first because the team and player stats calls take them as input.
        this.statModules = await this.TeamService.GetStatModulesAsync(this.TeamInfo, forceUpdate: false);
        this.teamStats = await this.TeamService.GetTeamStatsAsync(this.statModules, this.TeamInfo.Id, teamInstanceId, seasonId, false);
        this.playerStats = await this.TeamService.GetPlayerStatsAsync(this.statModules, this.TeamInfo.Id, teamInstanceId, seasonId, false);
        this.teamRoster = await this.RosterService.GetTeamRosterByTeamInstanceIdAsync(teamInstanceId, false);

        // Both builders read the fields filled by the awaits above, so they must come after them.
        SetPlayerStats();
        SetTeamStats();

        Items = new ObservableCollection<ViewItem>(this.playerStatsItems);
        TeamItems = new ObservableCollection<ViewItem>(teamStatsItems);
    }

    /// <summary>
    /// Builds one cell per stat module that has player stats, made of a name column plus one column
    /// per stat value, with players in the same order in each.
    /// </summary>
    protected virtual void SetPlayerStats()
    {
        this.playerStatsItems = new List<PlayerStatsModuleCellModel>();

        foreach (StatModules statModule in statModules)
        {
            bool hasStatsForModule = this.playerStats.Any(x => x.StatModuleId.Equals(statModule.Id));

            if (hasStatsForModule)
            {
                // The inner join drops stats whose player is not on the roster. Rows sort by
                // jersey number descending, with ties broken by first name. The query is deferred
                // and re-runs on every Any, First, Count and foreach below.
                var matchingItems =
                    this.playerStats
                        .Join(
                            this.teamRoster.RosterPlayers,
                            stats => stats.PlayerId,
                            info => info.Id,
                            (stats, info) => new { stats, info }
                        )
                        .Where(a => a.stats.StatModuleId == statModule.Id)
                        .OrderByDescending(a => a.info.JerseyNumber)
                        .ThenBy(a => a.info.FirstName)
                        .Select(a => new { a.stats, a.info });

                if (matchingItems.Any())
                {
                    // The first entry is the column header, so each column has one more element
                    // than there are players.
                    ObservableCollection<PlayerStatsHeaderModel> playerNames = new ObservableCollection<PlayerStatsHeaderModel>
                    {
                        new PlayerStatsHeaderModel { HeaderTitle = AppResources.Player }
                    };

                    foreach (var item in matchingItems)
                    {
                        playerNames.Add(new PlayerNameModel
                        {
                            PlayersFirstName = item.info.FirstName,
                            PlayersLastName = item.info.LastName,
                            PlayersJerseyNumber = item.info.JerseyNumber
                        });
                    }

                    List<PlayerStatsListModel> playerStatsList = new List<PlayerStatsListModel>();

                    // The column count and stat order come from the first player's Values. Every
                    // other player is read by the same index i, so all players need their values
                    // in the same order and at least as many of them.
                    for (int i = 0; i < matchingItems.First().stats.Values.Count; i++)
                    {
                        // Finds the module's stat type whose key matches column i, to get the
                        // abbreviation for the column header.
                        var currentStatType = statModule.StatTypes.FirstOrDefault(x => x.Key.Equals(matchingItems.First().stats.Values.ElementAt(i).Key));

                        List<PlayerStatsHeaderModel> stats = new List<PlayerStatsHeaderModel>();
                        stats.Add(new PlayerStatsHeaderModel { HeaderTitle = currentStatType.Abbrev });
                        foreach (var item in matchingItems)

                        {
                            stats.Add(new PlayerStatModel()
                            {
                                PlayerStat = item.stats.Values.ElementAt(i).Value.ToString()
                            });
                        }

                        playerStatsList.Add(new PlayerStatsListModel
                        {
                            StatsList = new ObservableCollection<PlayerStatsHeaderModel>(
                                stats)
                        });

                    }

                    // Height is 51 per player row plus 58 for the header, so 4 players give 4 * 51
                    // + 58 = 262.
                    int heightRequest = (matchingItems.Count() * 51) + 58;

                    this.playerStatsItems.Add(new PlayerStatsModuleCellModel
                    {
                        StatModuleTitle = statModule.ShortName,
                        HeightRequest = heightRequest,
                        PlayersNamesItems = new ObservableCollection<PlayerStatsHeaderModel>(playerNames),
                        PlayersStatsItems = new ObservableCollection<PlayerStatsListModel>(playerStatsList)
                    });
                }
            }
        }
    }

    /// <summary>
    /// For each module where both the team and the opponent have data, adds a header row and then
    /// one row per stat type the team has a value for.
    /// </summary>
    protected virtual void SetTeamStats()
    {
        this.teamStatsItems = new List<TeamStatsModel>();

        foreach (StatModules statModule in statModules)
        {
            var currentTeamStat = this.teamStats?.CurrentTeamStats?.FirstOrDefault(x => x.StatModuleId.Equals(statModule.Id));
            var opponentStat = this.teamStats?.OpponentStats?.FirstOrDefault(x => x.StatModuleId.Equals(statModule.Id));
            // An empty Values list yields a default pair with a null key, so a module missing on
            // either side is skipped.
            if (!string.IsNullOrWhiteSpace(currentTeamStat?.Values?.FirstOrDefault().Key) &&
                !string.IsNullOrWhiteSpace(opponentStat?.Values?.FirstOrDefault().Key))
            {
                teamStatsItems.Add(new TeamStatsHeaderModel() { StatModuleTitle = statModule.ShortName });

                foreach (var statType in statModule.StatTypes)
                {
                    var currentTeamStatValue = currentTeamStat.Values.FirstOrDefault(x => x.Key.Equals(statType.Key));
                    // A stat type with no team value produces no row.
                    if (!string.IsNullOrWhiteSpace(currentTeamStatValue.Key))
                    {
                        // If the opponent lacks this key, the default pair is used and its value
                        // shows as 0.
                        var opponentStatValue = (opponentStat?.Values?.FirstOrDefault(x => x.Key.Equals(statType.Key))).GetValueOrDefault();

                        // Rounds to one decimal with halves going away from zero, so 2.25 becomes
                        // 2.3 and 2.24 becomes 2.2.
                        string currentTeamValue = Math.Round(currentTeamStatValue.Value, 1, MidpointRounding.AwayFromZero).ToString();
                        string opponentValue = Math.Round(opponentStatValue.Value, 1, MidpointRounding.AwayFromZero).ToString();

                        teamStatsItems.Add(new TeamStatsModel
                        {
                            CurrentTeamStat = currentTeamValue,
                            StatTitle = statType.Name,
                            OpponentTeamStat = opponentValue
                        });

                    }
                }
            }
        }
    }

    /// <summary>
    /// Leaves Items unchanged until a load has built both lists, but clears IsLoading in every
    /// case.
    /// </summary>
    public virtual void ReloadStats()
    {
        if (this.teamStatsItems is not null && this.playerStatsItems is not null)
        {
            // Items is replaced on the main thread, so the change notification for the bound
            // collection is raised there.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                IEnumerable<ViewItem> viewableStats = default;
                if (!IsOnTeamStats)
                {
                    viewableStats = this.playerStatsItems;
                }
                else
                {
                    viewableStats = this.teamStatsItems;
                }

                Items = new ObservableCollection<ViewItem>(viewableStats);
            });
        }
        IsLoading = false;
    }

    /// <summary>
    /// The toolkit generates a NavigateBackCommand from this method for the view to bind to.
    /// </summary>
    [RelayCommand]
    protected virtual void NavigateBack()
        => Utils.Navigation.NavigateBack();
}

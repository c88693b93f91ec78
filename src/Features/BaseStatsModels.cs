/*
 * Defines the stats row models that the template selector switches on, all derived from
 * BaseStatsModel. A player module cell holds observable collections of header items and of stat
 * rows, and each stat row holds header-typed cells.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

public class BaseStatsModel : ViewItem
{
}

public class TeamStatsHeaderModel : TeamStatsModel
{
    public string StatModuleTitle { get; set; }
}

public class TeamStatsModel : BaseStatsModel
{
    public string CurrentTeamStat { get; set; }
    public string OpponentTeamStat { get; set; }
    public string StatTitle { get; set; }
}

public partial class PlayerStatsModuleCellModel : BaseStatsModel
{
    /// <summary>
    /// ObservableProperty generates the public PlayersNamesItems property, which raises a change
    /// notification when the collection is replaced.
    /// </summary>
    [ObservableProperty]
    ObservableCollection<PlayerStatsHeaderModel> playersNamesItems;
    [ObservableProperty]
    ObservableCollection<PlayerStatsListModel> playersStatsItems;
	public string StatModuleTitle { get; set; }
    public int HeightRequest { get; set; }
}

public partial class PlayerStatsListModel : BaseStatsModel
{
    [ObservableProperty]
    ObservableCollection<PlayerStatsHeaderModel> statsList;
}

public class PlayerNameModel : PlayerStatsHeaderModel
{
    public string PlayersFirstName { get; set; }
    public string PlayersLastName { get; set; }
    public string PlayersJerseyNumber { get; set; }
}

public class PlayerStatModel : PlayerStatsHeaderModel
{
    public string PlayerStat { get; set; }
}

/// <summary>
/// PlayerNameModel and PlayerStatModel derive from this type, so collections typed with it can hold
/// name cells and stat cells together.
/// </summary>
public class PlayerStatsHeaderModel : BaseStatsModel
{
    public string HeaderTitle {get; set; }
}

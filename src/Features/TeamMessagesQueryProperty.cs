/*
 * Builds the navigation parameters for the team messages page, keyed to match its query property,
 * or returns null when no team is given.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class TeamMessagesQueryProperty
{
    public static Dictionary<string, object>? Create(TeamInfo? teamInfo)
    {
        return teamInfo is not null
            ? new()
            {
                //key used in [QueryProperty(...)] on the ViewModel
                { "TeamInfo", teamInfo },
            }
            : default;
    }
}

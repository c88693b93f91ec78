/*
 * Builds navigation query parameters that carry a team to the standings view model under the
 * TeamInfo key, or returns null when no team is given.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Controls;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class StandingsQueryProperty
{
    public static Dictionary<string, object>? Create(TeamInfo teamInfo)
    {
        if(teamInfo != null)
        {
            return new Dictionary<string, object>()
            {
                { nameof(StandingsViewModel.TeamInfo), teamInfo },
            };
        }

        return null;
    }
}

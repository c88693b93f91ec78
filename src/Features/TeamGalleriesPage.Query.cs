/*
 * Builds galleries-page navigation parameters keyed by the TSTeam type name; a null team yields
 * null.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;
namespace LanvaNix.Features;

public static class TeamGalleriesQueryProperty
{
    public static Dictionary<string, object> Create(TSTeam team)
    {
        return team != null ? new Dictionary<string, object> { { nameof(TSTeam), team } } : null;
    }
}

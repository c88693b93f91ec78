/*
 * Packs a non-null TeamInfo into a query dictionary under the "TeamInfo" key; a null input yields
 * null.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class StatsQueryProperty
{
    public static Dictionary<string, object>? Create(TeamInfo teamInfo) => teamInfo is not null
        ? new Dictionary<string, object> { ["TeamInfo"] = teamInfo }
        : null;
}

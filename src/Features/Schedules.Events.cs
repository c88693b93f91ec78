/*
 * Builds navigation parameters holding a team under the key "TSTeam", or returns null when no team
 * is given.
 */
using LanvaNix.Services.Model;

namespace LanvaNix.Features;
public static class SchedulesQueryProperty
{
    public static Dictionary<string, object>? Create(TSTeam? team)
    {
        return team is not null
            ? new Dictionary<string, object> { { nameof(TSTeam), team } }
            : null;
    }
}

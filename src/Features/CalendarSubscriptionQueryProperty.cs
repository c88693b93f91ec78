/*
 * Builds the navigation parameters that carry a team under the key the subscription view model's
 * QueryProperty reads, or returns null without a team.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;

namespace LanvaNix.Features;

public static class CalendarSubscriptionQueryProperty
{
    public static Dictionary<string, object> Create(TSTeam team)
    {
        if (team is not null)
        {
            return new Dictionary<string, object>
            {
                { nameof(TSTeam), team }
            };
        }

        return null;
    }
}

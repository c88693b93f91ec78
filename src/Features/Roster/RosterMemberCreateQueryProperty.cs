/*
 * Builds the navigation parameters of the roster member create/edit page. IsStaff and
 * IsEditProfile are always present, with a null edit flag stored as false, so the result is never
 * null or empty. Each object argument is added under its key only when not null.
 */
using System.Collections.Generic;
using LanvaNix._Common.Components;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Roster;

/// <summary>The query of the create/edit roster member page (RosterMemberInputViewModel).</summary>
public static class RosterMemberCreateQueryProperty
{
    public static Dictionary<string, object> Create(TSTeam team, TeamInfo teamInfo, AvatarComponentModel avatar = null, RosterPersona rosterPersona = null,
        bool isStaff = false, bool? IsEditMode = null, string rosterId = null)
    {
        // Example: Create(team, null) returns IsStaff=false, IsEditProfile=false and TSTeam=team,
        // with no TeamInfo, avatar, persona or roster id keys.
        var properties = new Dictionary<string, object>
        {
            { "IsStaff", isStaff },
            { "IsEditProfile", IsEditMode ?? false }
        };

        if (team is not null)
        {
            properties.Add("TSTeam", team);
        }

        if (teamInfo is not null)
        {
            properties.Add("TeamInfo", teamInfo);
        }

        if (avatar is not null)
        {
            properties.Add("AvatarComponentModel", avatar);
        }

        if (rosterPersona is not null)
        {
            properties.Add("RosterPersona", rosterPersona);
        }

        if (rosterId is not null)
        {
            properties.Add("RosterId", rosterId);
        }

        return properties;
    }
}

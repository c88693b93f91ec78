/*
 * Builds a string-keyed dictionary from up to four optional arguments, adding each non-null one
 * under a fixed key.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.Roster
{
    public static class RosterMemberDetailQueryProperty
    {
        public static Dictionary<string, object> Create(TSTeam team = null, TeamInfo teamInfo = null, RosterPersona rosterPersona = null, string RosterId = null)
        {
            Dictionary<string, object> query = new();


            if (team != null)
            {
                query.Add("TSTeam", team);
            }

            if (teamInfo != null)
            {
                query.Add("TeamInfo", teamInfo);
            }

            if (rosterPersona != null)
            {
                query.Add("RosterPersona", rosterPersona);
            }

            if (RosterId != null)
            {
                query.Add("RosterId", RosterId);
            }

            // If every argument is null, the empty dictionary is replaced by null rather than
            // returned, so callers must handle a null result.
            return query.Count > 0 ? query : null;
        }
    }
}

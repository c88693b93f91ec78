/*
 * Builds a name-to-object map from whichever team, venue, sub-venue and colour arguments are
 * non-null, each under a fixed key.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Graphics;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    public static class CreateTeamQueryProperty
    {
        public static Dictionary<string, object> Create(TSTeam? team = null, Venue? venue = null, SubVenue? subVenue = null, Color? teamColor = null)
        {
            var props = new Dictionary<string, object>();

            if (team != null) props.Add("TSTeam", team);
            if (venue != null) props.Add("Venue", venue);
            if (subVenue != null) props.Add("SubVenue", subVenue);
            if (teamColor != null) props.Add("Color", teamColor);

            // If all four arguments are null the map stays empty, and null is returned instead of
            // an empty map.
            return props.Any() ? props : null;
        }
    }
}

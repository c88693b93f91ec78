/*
 * Builds a dictionary of navigation parameters from an optional event, team, venue, sub-venue and
 * date. Each value is added under its own fixed string key only when it is not null.
 */
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features.AddGame;


public static class ManageGameQueryProperty
{
    public static Dictionary<string, object> Create(
        Event @event = null,
        TSTeam team = null,
        Venue venue = null,
        SubVenue subVenue = null,
        DateTime? SelectedDate = null)
    {
        var queryParams = new Dictionary<string, object>();

        if (@event != null)
            queryParams.Add("Event", @event);

        if (team != null)
            queryParams.Add("TSTeam", team);

        if (venue != null)
            queryParams.Add("Venue", venue);

        if (subVenue != null)
            queryParams.Add("SubVenue", subVenue);

        if (SelectedDate != null)
            queryParams.Add("SelectedDate", SelectedDate);

        // Returns null instead of an empty dictionary when no argument was supplied, so callers
        // must handle a null result.
        return queryParams.Count > 0 ? queryParams : null;
    }
}

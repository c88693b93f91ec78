/*
 * Collects whichever of the event, team, venue, sub-venue and date arguments are non-null into a
 * dictionary keyed by type name, or by parameter name for the date.
 */
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class ManageEventQueryProperty
{
    public static Dictionary<string, object> Create(Event @event = null, TSTeam team = null, Venue venue = null, SubVenue subVenue = null, DateTime? SelectedDate = null)
    {
        Dictionary<string, object> result = new();

        if (@event is not null)
            result.Add(nameof(Event), @event);
        if(team is not null)
            result.Add(nameof(TSTeam), team);
        if (venue is not null)
            result.Add(nameof(Venue), venue);
        if (subVenue is not null)
            result.Add(nameof(SubVenue), subVenue);
        if (SelectedDate is not null)
            result.Add(nameof(SelectedDate), SelectedDate);

        // With no non-null arguments this returns null rather than an empty dictionary, so callers
        // must check for null.
        return result.Any() ? result : null;
    }
}

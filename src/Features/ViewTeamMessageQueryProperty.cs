/*
 * Builds the navigation parameter dictionary for the team message page, keyed by type names that
 * match the view model's query property names, and adds only the arguments whose IsNotNull check
 * returns true.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class ViewTeamMessageQueryProperty {
    public static Dictionary<string, object?>? Create(Services.Models.TeamInfo? teamInfo, TeamMessageItem? teamMessageItem) {
        // Stays null unless at least one argument is added, so callers get null rather than an
        // empty dictionary.
        Dictionary<string, object?>? results = null;
        if ( teamInfo?.IsNotNull() == true ) {
            results = new();
            results.Add(nameof(Services.Models.TeamInfo), teamInfo);
        }
        if ( teamMessageItem?.IsNotNull() == true ) {
            if ( results is null ) {
                results = new();
            }
            results.Add(nameof(TeamMessageItem), teamMessageItem);
        }
        return results;
    }
}

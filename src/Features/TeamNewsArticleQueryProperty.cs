/*
 * Builds the optional navigation parameter dictionary for the team news article page, keying each
 * non-null input by its type name.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Features;

public static class TeamNewsArticleQueryProperty
{
    public static Dictionary<string, object>? Create(TeamNewsArticleViewItem? article, TeamInfo? teamInfo)
    {
        Dictionary<string, object>? queryProps = null;

        if (teamInfo is not null)
        {
            queryProps = new() { { nameof(TeamInfo), teamInfo } };
        }

        if (article is not null)
        {
            queryProps ??= new();
            queryProps.Add(nameof(TeamNewsArticleViewItem), article);
        }

        // Returns null, not an empty dictionary, when both inputs are null.
        return queryProps;
    }
}

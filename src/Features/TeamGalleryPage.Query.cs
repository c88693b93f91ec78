/*
 * Builds single-gallery navigation parameters: the gallery list under "List" and the team under
 * the TSTeam name, each added only when non-null.
 */
using System.Collections.Generic;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
namespace LanvaNix.Features;

public static class TeamGalleryQueryProperty
{
    public static Dictionary<string, object> Create(List<TeamGallery> teamGalleries, TSTeam team)
    {
        var dict = new Dictionary<string, object>();
        if (teamGalleries != null)
        {
            dict.Add("List", teamGalleries);
        }

        if (team != null)
        {
            dict.Add(nameof(TSTeam), team);
        }

        // When both inputs are null, null is returned instead of an empty dictionary.
        return dict.Count > 0 ? dict : null;
    }
}

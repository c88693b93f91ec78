/*
 * Adapts the base search service to team lists by reporting the list length as the item count.
 */
using System.Collections.Generic;
using LanvaNix.Services;
using LanvaNix.Services.Model;

namespace LanvaNix.Features
{
    public class TeamSearchService : BasicSearchService<List<TSTeam>>
    {
        protected override int GetItemCount(List<TSTeam> result)
        {
            // A null result counts as zero items.
            return result?.Count ?? 0;
        }
    }
}

/*
 * Packs a team and an optional message being replied to into a dictionary whose keys match the
 * query property names that ComposeTeamMessageViewModel reads.
 */
using System.Collections.Generic;

namespace LanvaNix.Features
{
    public static class ComposeTeamMessageQueryProperty
    {
        #region - Public Methods -

        public static Dictionary<string, object> Create(Services.Models.TeamInfo teamInfo, TeamMessageItem teamMessageItem = null)
        {
            Dictionary<string, object> createdItem = null;

            if (teamInfo != null)
            {
                createdItem = new Dictionary<string, object>
                {
                        { "TeamInfo", teamInfo }
                };
            }

            if (teamMessageItem != null)
            {
                if (createdItem == null) createdItem = new Dictionary<string, object>();

                createdItem.Add("TeamMessageItem", teamMessageItem);
            }

            // The result is null when both arguments are null, because the dictionary is only
            // created once there is something to add.
            return createdItem;
        }

        #endregion
    }
}

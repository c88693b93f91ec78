/*
 * Plain cell data pairing a team with its initials and roster, without change notification.
 */
using CommunityToolkit.Mvvm.ComponentModel;

using LanvaNix.Services.Model;

namespace LanvaNix._Common.Cells.Models
{

    public class TeamChatAvatarModel :  BaseCellModel
    {
        public TSTeam Team { get; set; }

        public string Initials { get; set; }

        public Roster Roster { get; set; }

    

    }
}

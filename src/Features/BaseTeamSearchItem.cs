/*
 * Defines the rows of the team search list: a placeholder row that carries a title, and a team row
 * whose name and subtitle come from the wrapped team.
 */
using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Model;

namespace LanvaNix.Features
{
    public class BaseTeamSearchItem
    {
    }

    public class EmptyCellItem : BaseTeamSearchItem
    {
        public string Title { get; set; }
    }
    
    public class TeamSearchItem : BaseTeamSearchItem
    {
        public TSTeam Team { get; set; }

        public string Name => Team?.Name;

        /// <summary>
        /// Joins the primary and secondary program text with a newline and trims the result; with
        /// no Team this gives an empty string.
        /// </summary>
        public string Subtitle => (Team?.ProgramPrimaryText + "\n" + Team?.ProgramSecondaryText).Trim();

        public AvatarImageComponentModel AvatarImageModel { get; set; }

        public Microsoft.Maui.Controls.Command ShowTeamDetailCommand { get; set; }
    }
}

/*
 * Team avatar model that inherits all avatar sizing and image behavior unchanged.
 */
using LanvaNix.Services;
using LanvaNix.Services.Model;

namespace LanvaNix._Common.Cells.Models
{
    public class TeamAvatarItemModel : AvatarImageComponentModel
    {
        public TeamAvatarItemModel()
        {
        }
    }
}

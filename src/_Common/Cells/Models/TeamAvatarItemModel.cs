using LanvaNix.Services;
using LanvaNix.Services.Extensions;
using LanvaNix.Services.Model;
using LanvaNix.Services.Utils;

namespace LanvaNix._Common.Cells.Models
{
    public class TeamAvatarItemModel : AvatarImageComponentModel
    {
        public TeamAvatarItemModel()
        {
        }
    }
}

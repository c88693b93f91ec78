using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Settings.DeveloperMode
{
    /// <summary>A developer setting row that runs its Action when tapped.</summary>
    public class SimpleSettingItem : GenericSimpleViewItem
    {
    }
}

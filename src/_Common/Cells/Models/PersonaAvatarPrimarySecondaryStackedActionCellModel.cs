/*
 * Cell model for a persona row whose avatar and texts raise change notifications, while the linked
 * Persona does not.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common.Components;
using LanvaNix.Services.Model;

namespace LanvaNix._Common.Cells.Models
{
    public partial class PersonaAvatarPrimarySecondaryStackedActionCellModel : BaseCellModel
    {
        [ObservableProperty] Avatar avatar;
        [ObservableProperty] string primaryText;
        [ObservableProperty] string secondaryText;


        public Persona Persona { get; set; }
    }
}

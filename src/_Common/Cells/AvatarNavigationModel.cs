/*
 * Data for a large avatar header: the nested avatar model, a caption, back and edit commands, the
 * edit label and its visibility. As declared, only Avatar raises change notifications.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix.Resources.Strings;

namespace LanvaNix._Common.Cells;

public partial class AvatarNavigationModel : BaseCellModel
{
    /// <summary>
    /// The toolkit generates the bindable Avatar property from this field.
    /// </summary>
    [ObservableProperty]
    AvatarComponentModel avatar;

    public virtual ICommand NavigateToBackCommand { get; set; }

    public virtual Command EditCommand { get; set; }

    public virtual string EditPillText { get; set; } = AppResources.Edit;

    public virtual string SubLabel { get; set; }

    public virtual bool IsEditVisible { get; set; }
}

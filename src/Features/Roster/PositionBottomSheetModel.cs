/*
 * Carries a bottom-sheet picker's title, subtitle, string options and chosen option;
 * SelectedPickerItem is not checked against PickerSource here.
 */
using System.Collections.Generic;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class PositionBottomSheetModel : BaseCellModel
{
    public virtual string Title { get; set; }
    public virtual string SubTitle { get; set; }
    public virtual List<string> PickerSource { get; set; }
    public virtual string SelectedPickerItem { get; set; }
}

/*
 * Holds a picker cell's title, header, string options and current choice; nothing here ties
 * SelectedPickerItem to an entry in PickerSource.
 */
using System.Collections.Generic;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class GenderPickerModel : BaseCellModel
{
    public virtual string Title { get; set; }
    public virtual string HeaderTitle { get; set; }
    public virtual List<string> PickerSource { get; set; }
    public virtual string SelectedPickerItem { get; set; }
}

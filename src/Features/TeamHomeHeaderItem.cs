/*
 * Header cell data for the home list: a title, plus the label and command of its add-team action.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

public class TeamHomeHeaderItem : ViewItem
{
    public string Title { get; set; }
    public string AddTeamText { get; set; }
    public Command AddTeamCommand { get; set; }

    public TeamHomeHeaderItem()
    {
    }
}

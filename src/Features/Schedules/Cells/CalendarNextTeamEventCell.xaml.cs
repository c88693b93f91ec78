/*
 * MAUI Frame cell whose content is declared in paired XAML.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix.Features.Schedules.Cells;

public partial class CalendarNextTeamEventCell : Frame
{
    public CalendarNextTeamEventCell()
    {
        // Without this call the frame shows none of its XAML content.
        InitializeComponent();
    }
}

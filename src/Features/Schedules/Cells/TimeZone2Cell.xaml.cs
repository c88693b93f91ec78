/*
 * Second time zone cell, laid out entirely in XAML.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class TimeZone2Cell : ContentView
{
    public TimeZone2Cell()
    {
        InitializeComponent();
    }
}

/*
 * Time zone cell; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class TimeZoneCell : ContentView
{
    public TimeZoneCell()
    {
        InitializeComponent();
    }
}

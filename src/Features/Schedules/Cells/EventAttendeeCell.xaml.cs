/*
 * Event attendee cell; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class EventAttendeeCell : ContentView
{
    public EventAttendeeCell()
    {
        InitializeComponent();
    }
}

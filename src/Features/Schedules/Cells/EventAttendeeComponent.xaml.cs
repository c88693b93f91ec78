/*
 * Event attendee component; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class EventAttendeeComponent : ContentView
{
    public EventAttendeeComponent()
    {
        InitializeComponent();
    }
}

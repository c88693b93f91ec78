/*
 * Event RSVP summary cell, laid out entirely in XAML.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class EventRsvpSummaryCell : ContentView
{
    public EventRsvpSummaryCell()
    {
        InitializeComponent();
    }
}

/*
 * Event location details cell, laid out entirely in XAML.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class EventLocationDetailsCell : ContentView
{
    public EventLocationDetailsCell()
    {
        InitializeComponent();
    }
}

/*
 * Location header cell, laid out entirely in XAML.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class LocationHeaderCell : ContentView
{
    public LocationHeaderCell()
    {
        InitializeComponent();
    }
}

/*
 * Location cell; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class LocationCell : ContentView
{
    public LocationCell()
    {
        InitializeComponent();
    }
}

/*
 * Map cell; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class MapCell : ContentView
{
    public MapCell()
    {
        InitializeComponent();
    }
}

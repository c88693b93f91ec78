/*
 * Subvenue cell; its code only loads the XAML layout.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class SubvenueCell : ContentView
{
    public SubvenueCell()
    {
        InitializeComponent();
    }
}

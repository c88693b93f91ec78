/*
 * Code-behind that only loads this cell's XAML layout.
 */
namespace LanvaNix.Features.Stats.Cells;

public partial class TeamStatCell : ContentView
{
    public TeamStatCell()
    {
        InitializeComponent();
    }
}

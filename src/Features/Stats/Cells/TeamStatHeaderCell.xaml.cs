/*
 * Code-behind that only loads this header cell's XAML layout.
 */
namespace LanvaNix.Features.Stats.Cells;

public partial class TeamStatHeaderCell : ContentView
{
    public TeamStatHeaderCell()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind for the header cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class HeaderCell : ContentView
{
    public HeaderCell()
    {
        InitializeComponent();
    }
}

/*
 * Code-behind for the entry cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class EntryCell : ContentView
{
    public EntryCell()
    {
        InitializeComponent();
    }
}

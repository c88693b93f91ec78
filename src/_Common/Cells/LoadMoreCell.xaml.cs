/*
 * Code-behind for the load more cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class LoadMoreCell : ContentView
{
    public LoadMoreCell()
    {
        InitializeComponent();
    }
}

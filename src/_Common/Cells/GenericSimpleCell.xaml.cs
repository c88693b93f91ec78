/*
 * Code-behind for the simple cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class GenericSimpleCell : ContentView
{
    public GenericSimpleCell()
    {
        InitializeComponent();
    }
}

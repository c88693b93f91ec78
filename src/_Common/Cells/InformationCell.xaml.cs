/*
 * Code-behind for the information cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class InformationCell : ContentView
{
    public InformationCell()
    {
        InitializeComponent();
    }
}

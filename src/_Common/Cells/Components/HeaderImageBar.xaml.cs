/*
 * Code-behind for the header image bar; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells.Components;

public partial class HeaderImageBar : ContentView
{
    public HeaderImageBar()
    {
        InitializeComponent();
    }
}

/*
 * Small header cell, laid out entirely in XAML.
 */
namespace LanvaNix.Features.Schedules.Cells;

public partial class SmallHeaderCell : ContentView
{
    public SmallHeaderCell()
    {
        InitializeComponent();
    }
}

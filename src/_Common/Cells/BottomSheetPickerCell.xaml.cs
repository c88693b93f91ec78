/*
 * Code-behind for the bottom sheet picker cell; it only loads its XAML.
 */
namespace LanvaNix._Common.Cells;

public partial class BottomSheetPickerCell : ContentView
{
    public BottomSheetPickerCell()
    {
        InitializeComponent();
    }
}

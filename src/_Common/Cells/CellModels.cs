using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells
{
    /// <summary>A field that opens a picker bottom sheet and shows what was picked.</summary>
    public partial class BottomSheetPickerModel : ViewItem
    {
        [ObservableProperty]
        string title;

        [ObservableProperty]
        string selectedItemText;

        [ObservableProperty]
        bool showRequriedWarning;

        public Command ShowPickerBottomSheet { get; set; }
    }

    /// <summary>A titled text field of a form.</summary>
    public partial class EditFieldModel : ViewItem
    {
        [ObservableProperty]
        string editFieldTitle;

        [ObservableProperty]
        string editableText;

        [ObservableProperty]
        Keyboard keyboardType = Keyboard.Default;
    }

    /// <summary>A titled read-only value.</summary>
    public class InformationCellModel : ViewItem
    {
        public string Title { get; set; }

        public string Information { get; set; }
    }

    public class PickerCellModel : ViewItem
    {
    }
}

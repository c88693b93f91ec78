using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

/// <summary>A selectable row of a bottom sheet list.</summary>
public partial class GenericCollectionViewItem : ViewItem
{
    [ObservableProperty]
    string displayName;

    [ObservableProperty]
    bool isSelected;

    [ObservableProperty]
    ImageSource source;
}

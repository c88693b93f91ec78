namespace LanvaNix.Features.CreateOrganization.Models;

/// <summary>A selectable row of a picker bottom sheet.</summary>
public partial class PickerItemModel : ObservableObject
{
    [ObservableProperty]
    string itemTitle;

    [ObservableProperty]
    string itemAbbrev;

    [ObservableProperty]
    bool isItemSelected;
}

/*
 * Data for a tab bar's action buttons: a model wraps a collection of items, and each item raises
 * change notifications through its generated ObservableProperty properties.
 */
namespace LanvaNix._Common.Components;

public class TabBarActionModel
{
    public ObservableCollection<TabBarActionItem> ActionItems { get; }

    public TabBarActionModel(ObservableCollection<TabBarActionItem> actionItems)
    {
        // A null collection becomes an empty one, so ActionItems is never null.
        ActionItems = actionItems ?? new ObservableCollection<TabBarActionItem>();
    }
}

public partial class TabBarActionItem : ObservableObject
{
    [ObservableProperty]
    string actionItemImage;

    [ObservableProperty]
    string actionItemTitle;

    [ObservableProperty]
    Command actionItemCommand;

    [ObservableProperty]
    bool isEmptySpace;

    [ObservableProperty]
    Color actionItemBorderColor;

    [ObservableProperty]
    Color actionItemTitleColor;
}

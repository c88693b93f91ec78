/*
 * Picks the DataTemplate for each stats cell by testing the item's model type in a fixed order and
 * returning the matching one of six template properties, which callers assign.
 */
using LanvaNix.Features.Stats.Cells;

namespace LanvaNix.Features;

public class BaseStatTemplateSelctor : DataTemplateSelector
{
    public DataTemplate TeamStatHeaderTemplate { get; set; }
    public DataTemplate TeamStatTemplate { get; set; }
    public DataTemplate PlayerStatsModuleCellTemplate { get; set; }
    public DataTemplate PlayerStatsHeaderTemplate { get; set; }
    public DataTemplate PlayerNameTemplate { get; set; }
    public DataTemplate PlayerStatTemplate { get; set; }


    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is TeamStatsHeaderModel)
            return TeamStatHeaderTemplate;
        else if (item is TeamStatsModel)
            return TeamStatTemplate;
        else if (item is PlayerStatsModuleCellModel)
            return PlayerStatsModuleCellTemplate;
        else if (item is PlayerStatsHeaderModel && ((PlayerStatsHeaderModel)item).IsTemplate)
            return PlayerStatsHeaderTemplate;
        else if (item is PlayerNameModel)
            return PlayerNameTemplate;
        else if (item is PlayerStatModel)
            return PlayerStatTemplate;
        else
            return null;
    }
}

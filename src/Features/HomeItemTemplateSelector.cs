/*
 * Picks a list-cell template by the item's runtime type (header, fan-only team, team or
 * load-more), each taken from its settable property; any other item goes to the base selector.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

public class HomeItemTemplateSelector : AdsDataTemplateSelecter
{
    public DataTemplate TeamTemplate { get; set; }
    public DataTemplate FanTeamTemplate { get; set; }
    public DataTemplate HeaderTeamTemplate { get; set; }
    public DataTemplate LoadMoreTemplate { get; set; }

    public HomeItemTemplateSelector()
    {
    }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if(item is TeamHomeHeaderItem teamHomeHeaderItem)
        {
            return HeaderTeamTemplate;
        }

        // This check must stay before the TeamHomeItem check: TeamHomeOnlyFanItem derives from
        // TeamHomeItem, so testing the base type first would give fan items TeamTemplate.
        if (item is TeamHomeOnlyFanItem teamHomeOnlyFanItem)
        {
            return FanTeamTemplate;
        }

        if (item is TeamHomeItem teamHomeItem)
        {
            return TeamTemplate;
        }

        if (item is LoadMoreViewItem loadMoreViewItem)
        {
            return LoadMoreTemplate;
        }
		
		return base.OnSelectTemplate(item, container);;
    }
}

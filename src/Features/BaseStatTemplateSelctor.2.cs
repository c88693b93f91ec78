/*
 * Picks the view template for each stats item from its runtime type and returns the template
 * property assigned from outside. Any item it does not recognise goes to the base selector.
 */
using LanvaNix._Common;

namespace LanvaNix.Features;

public class BaseStatTemplateSelctor : BaseDataTemplateSelector
{
    public DataTemplate TeamStatHeaderTemplate { get; set; }
    public DataTemplate TeamStatTemplate { get; set; }
    public DataTemplate PlayerStatsModuleCellTemplate { get; set; }
    public DataTemplate PlayerStatsHeaderTemplate { get; set; }
    public DataTemplate PlayerStatTemplate { get; set; }
    public DataTemplate PlayerNameTemplate { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
	{
		// Type patterns also match subclasses, so the order of the cases matters.
		// TeamStatsHeaderModel must come before TeamStatsModel, and PlayerStatModel and
		// PlayerNameModel must come before PlayerStatsHeaderModel, or they would get their base
		// type's template.
		switch (item)
		{
			case TeamStatsHeaderModel _:
                return TeamStatHeaderTemplate;
			case TeamStatsModel _:
                return TeamStatTemplate;
            case PlayerStatsModuleCellModel _:
                return PlayerStatsModuleCellTemplate;
            case PlayerStatModel _:
                return PlayerStatTemplate;
            case PlayerNameModel _:
                return PlayerNameTemplate;
            case PlayerStatsHeaderModel _:
                return PlayerStatsHeaderTemplate;
            default:
				return base.OnSelectTemplate(item, container);
		}
	}
}

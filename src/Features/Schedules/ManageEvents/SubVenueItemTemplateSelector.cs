/*
 * Chooses the sub-venue row template; only GenericSimpleViewItem and its subtypes are supported.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Schedules.ManageEvents;

public class SubVenueItemTemplateSelector : DataTemplateSelector
{
	public DataTemplate SubVenueTemplate { get; set; }

	/// <summary>
	/// Any other item type throws instead of falling back.
	/// </summary>
	protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
	{
		if (item is GenericSimpleViewItem)
			return SubVenueTemplate;
		else
			throw new InvalidDataException($"Template not found for: {item.GetType()}");
	}
}

/*
 * Two template selectors map each bound item to a template by its runtime type. The team-details
 * selector checks types in a fixed order and returns the first match. The attendee selector
 * accepts only attendee items. Both throw on any type they do not know, and the templates they
 * return are assigned from outside as properties.
 */
using System.IO;
using Microsoft.Maui.Controls;
namespace LanvaNix.Features
{
	public class TeamDetailsItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate TeamDetailOptionTemplate { get; set; }
		public DataTemplate TeamDetailOption2Template { get; set; }
		public DataTemplate TeamDetailOption3Template { get; set; }
		public DataTemplate FanViewingBannerTemplate { get; set; }
		public DataTemplate GameEventTemplate { get; set; }
		public DataTemplate TeamEventTemplate { get; set; }
		public DataTemplate EmptyTeamDetailOptionTemplate { get; set; }
		public TeamDetailsItemTemplateSelector()
		{
		}

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// Must stay ahead of the TeamDetailOptionItem check: FanViewingBannerItem derives from
			// it, so moving it later would show banners with the plain option template.
			if (item is FanViewingBannerItem)
			{
				return FanViewingBannerTemplate;
			}

			if (item is TeamDetailOptionItem)
			{
				return TeamDetailOptionTemplate;
			}
            else if (item is Group2TeamDetailOption)
            {
                return TeamDetailOption2Template;
            }
            else if (item is Group3TeamDetailOption)
            {
                return TeamDetailOption3Template;
            }
			else if (item is CalendarGameEventItem)
			{
				return GameEventTemplate;
			}
			else if (item is CalendarTeamEventItem)
			{
				return TeamEventTemplate;
			}
            else if (item is EmptyTeamDetailOption)
            {
                return EmptyTeamDetailOptionTemplate;
            }

			// Reached for any unlisted type. A null item also ends here, and item.GetType() then
			// throws NullReferenceException instead.
			throw new InvalidDataException($"Template not found for: {item.GetType()}");
		}
	}

	public class AttendeItemTemplateSelector : DataTemplateSelector
	{
		public DataTemplate AttendeeTemplate { get; set; }
		public AttendeItemTemplateSelector()
		{
		}

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			// The only accepted type; anything else throws below, and a null item fails on
			// GetType().
			if (item is EventAttendeeItem)
			{
				return AttendeeTemplate;
			}

			throw new InvalidDataException($"Template not found for: {item.GetType()}");
		}
	}
}

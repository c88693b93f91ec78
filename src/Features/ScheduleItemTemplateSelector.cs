/*
 * Picks the data template for each schedule list item by testing the item's runtime type, trying
 * each check in turn and returning the first matching template property, which the surrounding
 * XAML assigns.
 */
using System.IO;
namespace LanvaNix.Features;
public class ScheduleItemTemplateSelector : DataTemplateSelector
{
    public DataTemplate GameEventTemplate { get; set; }
    public DataTemplate TeamEventTemplate { get; set; }
    public DataTemplate LoadMoreTemplate { get; set; }
    public DataTemplate AttendeeTemplate { get; set; }
    public DataTemplate AttendeeWithResponseTemplate { get; set; }
    public DataTemplate HeaderTransparentTemplate { get; set; }
    public DataTemplate CalendarEmptyTemplate { get; set; }
    public ScheduleItemTemplateSelector()
    {

    }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        // Game items are checked before team items because CalendarGameEventItem derives from
        // CalendarTeamEventItem and would otherwise get the team template. Any type not listed
        // below throws InvalidDataException naming that type.
        if (item is CalendarGameEventItem)
            return GameEventTemplate;
        if (item is CalendarTeamEventItem)
            return TeamEventTemplate;
        if (item is CalendarEventLoadMore || item is CalendarPastEventLoadMore)
            return LoadMoreTemplate;
        if (item is EventAttendeeItem)
            return AttendeeTemplate;
        if (item is CalendarHeaderItem)
            return HeaderTransparentTemplate;

        if (item is CalendarEmptyItem)
            return CalendarEmptyTemplate;
        throw new InvalidDataException($"Template not found for: {item.GetType()}");

    }
}

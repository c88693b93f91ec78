using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Schedules.Cells;

/// <summary>Headers, time zones of the list and any other row of the time zone list.</summary>
public class TimeZoneTemplateSelector : DataTemplateSelector
{
    public DataTemplate HeaderTemplate { get; set; }
    public DataTemplate TimeZoneTemplate { get; set; }
    public DataTemplate TimeZone2Template { get; set; }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        return item switch
        {
            TimeZoneHeader => HeaderTemplate,
            TimeZoneViewItem => TimeZoneTemplate,
            _ => TimeZone2Template
        };
    }
}

/*
 * Picks the cell template for each row of the event details list by the row's runtime type, with
 * one template property per kind of row. The XAML sets these properties. A row of any unlisted
 * type falls through to the base selector's choice.
 */
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features
{
    /// <summary>The rows of the event details page.</summary>
    public class EventDetailsTemplateSelector : AdsDataTemplateSelecter
    {
        public DataTemplate MapTemplate { get; set; }
        public DataTemplate HeaderDetailsTemplate { get; set; }
        public DataTemplate LocationDetailsTemplate { get; set; }
        public DataTemplate AttendeeTemplate { get; set; }
        public DataTemplate InformationTemplate { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
        public DataTemplate ScoreTemplate { get; set; }
        public DataTemplate RsvpSummaryTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The switch tests the types from top to bottom and returns the first match. So an
            // item whose type matches two cases, for example through inheritance, gets the
            // template of the earlier case.
            return item switch
            {
                MapViewItem => MapTemplate,
                EventHeaderViewItem => HeaderDetailsTemplate,
                EventLocationViewItem => LocationDetailsTemplate,
                EventAttendeeItem => AttendeeTemplate,
                InformationCellModel => InformationTemplate,
                HeaderCellModel => HeaderTemplate,
                GameSummaryScoreViewItem => ScoreTemplate,
                EventRsvpSummaryViewItem => RsvpSummaryTemplate,
                _ => base.OnSelectTemplate(item, container)
            };
        }
    }
}

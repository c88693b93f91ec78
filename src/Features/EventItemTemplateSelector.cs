/*
 * Chooses the cell template for each item of an event's detail list by testing the item's runtime
 * type against a fixed sequence of view-item types and returning the matching template property.
 * Templates are plain settable properties, so one left unset yields null for its item type.
 */
using Microsoft.Maui.Controls;

namespace LanvaNix.Features
{
    public class EventItemTemplateSelector : _Common.AdsDataTemplateSelecter
    {
        public DataTemplate MapEventTemplate { get; set; }
        public DataTemplate HeaderEventTemplate { get; set; }
        public DataTemplate InformationEventTemplate { get; set; }
        public DataTemplate LocationEventTemplate { get; set; }
        public DataTemplate AttendeEventTemplate { get; set; }

        public DataTemplate HeaderCellTemplate { get; set; }

        public DataTemplate GameScoreTemplate { get; set; }
        public DataTemplate EventRsvpSummaryTemplate { get; set; }

        /// <summary>
        /// Tests run in order and the first match wins. A subclass of any tested type gets its
        /// base's template, so a new LocationViewItem subtype needs its own test to avoid falling
        /// through.
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is MapViewItem)
                return MapEventTemplate;

            if (item is EventHeaderViewItem)
                return HeaderEventTemplate;

            if (item is EventLocationViewItem)
                return LocationEventTemplate;

            if (item is EventAttendeeItem)
                return AttendeEventTemplate;
            if (item is _Common.Cells.InformationCellModel)
                return InformationEventTemplate;

            if (item is _Common.Cells.Models.HeaderCellModel)
                return HeaderCellTemplate;

            if (item is GameSummaryScoreViewItem)
                return GameScoreTemplate;

            if (item is EventRsvpSummaryViewItem) 
                return EventRsvpSummaryTemplate;

            // Any item matched by none of the tests, including null, is handed to the base
            // selector.
            return base.OnSelectTemplate(item, container);
        }
    }
}

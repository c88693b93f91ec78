/*
 * Picks the list row template from each item's runtime type, so placeholder rows and team rows can
 * share one list with different layouts.
 */
using System.IO;
using Microsoft.Maui.Controls;

namespace LanvaNix.Features
{
    public class TeamSearchItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate EmptyCellTepmplate { get; set;}

        public DataTemplate TeamTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is EmptyCellItem)
                return EmptyCellTepmplate;
            else if (item is TeamSearchItem)
                return TeamTemplate;
            else
                throw new InvalidDataException($"Template not found for: {item.GetType()}");
        }
    }
}

/*
 * Gives every gallery item the single template set in GalleryViewItemTemplate.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features
{
    public class GalleryItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate? GalleryViewItemTemplate { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item and container are ignored, so all items share one template.
            return GalleryViewItemTemplate;
        }
    }
}

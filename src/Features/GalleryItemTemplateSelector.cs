/*
 * Chooses GalleryViewItemTemplate for media items in a gallery list and leaves every other item
 * type to the base selector.
 */
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features
{
    public class GalleryItemTemplateSelector : BaseDataTemplateSelector
    {
        public DataTemplate GalleryViewItemTemplate { get; set; }

        public GalleryItemTemplateSelector() : base()
        {
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (item is MediaViewItem)
            {
                return GalleryViewItemTemplate;
            }

            // Non-media items, including null, fall through to whatever the base selector returns.
            return base.OnSelectTemplate(item, container);
        }
    }
}

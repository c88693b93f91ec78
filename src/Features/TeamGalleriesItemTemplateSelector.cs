/*
 * Picks the template for each entry in the galleries list. EmptyGalleriesViewItem gets the
 * empty-state template and TeamGalleryViewItem gets the gallery template. Any other item falls
 * back to the base selector's choice.
 */
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features;

public class TeamGalleriesItemTemplateSelector : BaseDataTemplateSelector
{
    public DataTemplate TeamGalleryViewTemplate { get; set; }
    public DataTemplate EmptyGalleriesViewItemTemplate { get; set; }

    public TeamGalleriesItemTemplateSelector()
    {
    }

    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        if (item is EmptyGalleriesViewItem)
        {
            return this.EmptyGalleriesViewItemTemplate!;
        }
        else if (item is TeamGalleryViewItem)
        {
            return this.TeamGalleryViewTemplate!;
        }

        return base.OnSelectTemplate(item, container);
    }
}

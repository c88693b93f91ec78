/*
 * A placeholder list item exposing the team gallery image and the localized no-galleries text.
 */
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;

namespace LanvaNix.Features;

public class EmptyGalleriesViewItem : ViewItem
{
    public string GalleryImage => ImageResourceManager.Instance.TeamGallery;

    public string NoGalleries => AppResources.NoGalleries;
}

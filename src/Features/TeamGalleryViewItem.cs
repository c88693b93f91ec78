/*
 * An observable list item holding a gallery's display name and its last-updated text.
 */
using LanvaNix._Common.Cells.Models;
using CommunityToolkit.Mvvm.ComponentModel;

namespace LanvaNix.Features;

public partial class TeamGalleryViewItem : ViewItem
{
    [ObservableProperty]
    private string galleryName;

    [ObservableProperty]
    private string lastUpdated;
}

using LanvaNix._Common.Cells.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix._Common.Cells.Views;

namespace LanvaNix.Features;

public partial class TeamGalleryViewItem : ViewItem
{
    [ObservableProperty]
    private string galleryName;

    [ObservableProperty]
    private string lastUpdated;
}

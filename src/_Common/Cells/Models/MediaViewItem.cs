/*
 * Bindable data for one media entry: ids, thumbnail, source, titles, format type and icon, link
 * and gallery id, each generated property notifying on change.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using LanvaNix.Features;

namespace LanvaNix._Common.Cells.Models;

public partial class MediaViewItem : ViewItem
{
    public List<MediaOptions> MediaOptions  { get; set; }

    /// <summary>
    /// Turns the main display's pixel width into device-independent units and takes a third, e.g.
    /// 1080 px at density 3 gives 120; recomputed on each read, never notified.
    /// </summary>
    public double RowHeight => DeviceDisplay.MainDisplayInfo.Width / (DeviceDisplay.MainDisplayInfo.Density * 3);

    [ObservableProperty]
    string _mediaId;

    [ObservableProperty]
    string _mediaThumbnail;

    [ObservableProperty]
    string _mediaSource;

    [ObservableProperty]
    string _mediaTitle;

    [ObservableProperty]
    string _mediaSubtitle;

    [ObservableProperty]
    MediaFormatType _mediaFormatType;

    [ObservableProperty]
    string _mediaFormatIcon;

    [ObservableProperty]
    string _shareableLink;

    [ObservableProperty]
    int _galleryId;
}

/*
 * Loads a team's photo and video galleries in parallel and merges them. Galleries that share a
 * connection id are collapsed to one entry, and the observable item list is filled with one view
 * item per gallery, or with a single empty-state item. The team arrives through the TSTeam query
 * parameter. The merged list is kept so that tapping an item navigates with every gallery sharing
 * its connection id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Common;
using LanvaNix.Features.Account;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using CollectionView = Microsoft.Maui.Controls.CollectionView;
using DataTemplateSelector = Microsoft.Maui.Controls.DataTemplateSelector;

namespace LanvaNix.Features;

[QueryProperty(nameof(Team), nameof(TSTeam))]
public partial class TeamGalleriesViewModel : BaseViewModel
{
    [ObservableProperty]
    private TSTeam team;

    [ObservableProperty]
    private System.Collections.ObjectModel.ObservableCollection<ViewItem> items;

    /// <summary>
    /// Merged photo and video galleries from the latest load; GallerySelected reads it, so it is
    /// only set once LoadPageAsync has run.
    /// </summary>
    protected List<TeamGallery> allGalleries;

    protected TeamService TeamService { get; }

    public TeamGalleriesViewModel(TeamService teamService)
    {
        this.TeamService = teamService ?? throw new System.ArgumentNullException(nameof(teamService));
    }

    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        // A new collection on each load replaces earlier results instead of appending to them.
        Items = new System.Collections.ObjectModel.ObservableCollection<ViewItem>();
        // Both requests start before either is awaited; a null Team passes a null originator id.
        var photoTask = TeamService.GetTeamPhotoGalleriesAsync(Team?.OriginatorId, "team_instance", false);
        var videoTask = TeamService.GetTeamVideoGalleriesAsync(Team?.OriginatorId, "team_instance", false);

        await Task.WhenAll(photoTask, videoTask);
        // A null result becomes an empty list, because AddRange throws on null.
        var photoGalleries = photoTask?.Result ?? new List<TeamPhotoGallery>();
        var videoGalleries = videoTask?.Result ?? new List<TeamVideoGallery>();
        allGalleries = new List<TeamGallery>();
        allGalleries.AddRange(photoGalleries);
        allGalleries.AddRange(videoGalleries);
        var filteredList = FilterAllUniqueGalliersIntoOneList();

        if (filteredList == null || filteredList.Count == 0)
        {
            Items.Add(new EmptyGalleriesViewItem());
        }
        else
        {
            filteredList.ForEach(x => Items.Add(GetTeamGalleryViewItem(x)));
        }
    }

    /// <summary>
    /// Keeps galleries whose connection id occurs once, plus the first gallery of each repeated id,
    /// then orders them by photo CreatedOn or video CreatedAt; for ids A, B, B the result holds A
    /// and the first B.
    /// </summary>
    protected virtual List<TeamGallery> FilterAllUniqueGalliersIntoOneList()
    {
        // Group galleries by GalleryConnectionId and select only those with one instance
        var uniqueConnectionIds = allGalleries.GroupBy(gallery => gallery.GalleryConnectionId)
                                              .Where(group => group.Count() == 1)
                                              .Select(group => group.Key);

        var filteredPhotoGalleries = allGalleries.Where(gallery => uniqueConnectionIds.Contains(gallery.GalleryConnectionId)).ToList();

        // Group galleries by their GalleryConnectionId
        var groupedGalleries = allGalleries.GroupBy(gallery => gallery.GalleryConnectionId)
                                           .Where(group => group.Count() > 1)
                                           .Select(group => group.FirstOrDefault());
        if (groupedGalleries != null)
        {
            filteredPhotoGalleries.AddRange(groupedGalleries);
        }

        // sort galleries by creation date
        filteredPhotoGalleries = filteredPhotoGalleries.OrderBy(gallery => (gallery as TeamPhotoGallery)?.CreatedOn ?? (gallery as TeamVideoGallery)?.CreatedAt).ToList();

        return filteredPhotoGalleries;
    }

    protected virtual TeamGalleryViewItem GetTeamGalleryViewItem(TeamGallery teamGallery)
    {
        // Photo galleries use UpdatedOn and video galleries use UpdatedAt, written as month name,
        // day, year; any other type gets an empty date.
        var lastUpdateDate = teamGallery is TeamPhotoGallery teamPhotoGallery
                                         ? $"{teamPhotoGallery?.UpdatedOn:MMMM dd, yyyy}"
                                         : teamGallery is TeamVideoGallery teamVideoGallery ? $"{teamVideoGallery?.UpdatedAt:MMMM dd, yyyy}" : string.Empty;

        // The primary gallery is shown under the localized all-photos-and-videos label instead of
        // its own name.
        var teamGalleryName = teamGallery?.Primary == true ? AppResources.AllPhotosAndVideos : teamGallery?.Name;

        // The tap action captures this gallery so that selection can find its connection group.
        return new TeamGalleryViewItem
        {
            GalleryName = teamGalleryName,
            LastUpdated = AppResources.LastUpdated + " " + lastUpdateDate,
            Action = (viewItem) => { GallerySelected(teamGallery); }
        };
    }

    protected virtual void GallerySelected(TeamGallery selectedGallery)
    {
        // Every gallery with the selected connection id, including ones collapsed out of the list,
        // goes to the gallery page with the team.
        var filteredGalleries = allGalleries.Where(x => x.GalleryConnectionId == selectedGallery.GalleryConnectionId).ToList();
        Utils.Navigation.NavigateTo(Routes.Instance.TeamGalleryRoute, TeamGalleryQueryProperty.Create(filteredGalleries, Team), true);
    }
}

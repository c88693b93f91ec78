/*
 * Builds the media items shown for a team's galleries, using the gallery list and team that
 * navigation passes in as the "List" and "TSTeam" query properties. The base class calls
 * SetGalleryViewItemsAsync, which loads photos and videos from the team service, passing the
 * inherited forceUpdate flag. It merges the results, drops duplicates and sorts them newest first.
 * Each item becomes a MediaViewItem whose options depend on the team's admin flag and the media
 * kind. A ReloadTeamGalleryMessage with value true reloads the page on the main thread. A picked
 * file leads to the manage-media page, tied to the first gallery of the matching kind.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features
{
    [QueryProperty(nameof(TeamGalleries), "List")]
    [QueryProperty(nameof(Team), "TSTeam")]
    public partial class TeamGalleryViewModel : BaseGalleryViewModel, IRecipient<ReloadTeamGalleryMessage>
    {
        [ObservableProperty]
        List<TeamGallery> teamGalleries;
        
        [ObservableProperty]
        TSTeam team;

        public TeamGalleryViewModel(TeamService teamService, AuthenticationService authenticationService) : base(teamService, authenticationService) 
        {
            CanUploadMedia = true;
            // Registering here lets any ReloadTeamGalleryMessage sent on the default messenger
            // reach Receive; the weak reference does not keep this view model alive.
            WeakReferenceMessenger.Default.Register<ReloadTeamGalleryMessage>(this);
        }

        protected override async Task<List<MediaViewItem>> SetGalleryViewItemsAsync()
        {
            GalleryTitle = Team?.Name;
            GalleryDescription = TeamGalleries?.FirstOrDefault()?.Name ?? AppResources.Gallery;
            // The first gallery's name is the description unless it is missing or is exactly "All
            // Photos"; both cases show the generic Gallery resource instead.
            GalleryDescription = string.Equals(TeamGalleries?.FirstOrDefault()?.Name, "All Photos") ? AppResources.Gallery : GalleryDescription;
            // Both flags are false when TeamGalleries is null, so no service calls are made and an
            // empty list is returned.
            arePhotosAllowed = TeamGalleries?.Any(x => x is TeamPhotoGallery) ?? false;
            areVideoAllowed = TeamGalleries?.Any(x => x is TeamVideoGallery) ?? false;
            var galleryMediaItems = new List<TeamGalleryMedia>();

            // Photos are fetched before videos; within each kind, all galleries are loaded
            // concurrently.
            if (arePhotosAllowed)
            {
                var photoGallery = await GetGalleryPhotos();
                if (photoGallery is not null) galleryMediaItems.AddRange(photoGallery);
            }

            if (areVideoAllowed)
            {
                var videoGallery = await GetGalleryVideos();
                if (videoGallery is not null) galleryMediaItems.AddRange(videoGallery);
            }
                

            // Photos and videos are interleaved by GetSortByDate, newest first. Media that is
            // neither a photo nor a video maps to null, and Select keeps that null in the list.
            var galleryViewItems = galleryMediaItems.OrderByDescending(x => x.GetSortByDate()).Select(GetGalleryMediaViewItem).ToList();
            return galleryViewItems;
        }
        
        protected virtual MediaViewItem? GetGalleryMediaViewItem(TeamGalleryMedia teamGalleryMedia)
        {
            // Share is always offered. Admins also get Edit and Delete, and photos add Save. An
            // admin's photo gets Share, Edit, Delete, Save; a non-admin's video gets Share only.
            var mediaOptions = new List<MediaOptions> { MediaOptions.Share };
            // Team is dereferenced directly, so it must be set before items are built.
            var isAdmin = Team.IsAdmin;
            
            if(isAdmin)
            {
                mediaOptions.Add(MediaOptions.Edit);
                mediaOptions.Add(MediaOptions.Delete);
            }

            switch (teamGalleryMedia)
            {
                case TeamGalleryPhoto photo:
                    mediaOptions.Add(MediaOptions.Save);
                    return GetPhotoMediaViewItem(photo, mediaOptions);
                case TeamGalleryVideo video:
                    return GetVideoMediaViewItem(video, mediaOptions);
            }
            return null;
        }

        protected virtual MediaViewItem GetPhotoMediaViewItem(TeamGalleryPhoto photo, List<MediaOptions> mediaOptions)
        {
            // The large thumbnail is the full-size source and the small one the preview; selecting
            // the item runs GalleryViewItemSelected.
            var photoMediaViewItem = new MediaViewItem()
            {
                MediaId = photo?.Id.ToString(),
                MediaSource = photo?.Thumbnails?.Large,
                MediaThumbnail = photo?.Thumbnails?.Small,
                MediaTitle = string.Format(AppResources.PostedBy, photo?.UserName),
                MediaSubtitle = photo?.Description ?? string.Empty,
                MediaFormatType = MediaFormatType.Photo,
                Action = GalleryViewItemSelected,
                MediaOptions = mediaOptions,
                ShareableLink = photo?.SelfLocation,
                GalleryId = photo.PhotoGalleryId
            };
            return photoMediaViewItem;
        }
        
        protected virtual MediaViewItem GetVideoMediaViewItem(TeamGalleryVideo video, List<MediaOptions> mediaOptions)
        {
            // An uploaded-video wrapper is replaced by its inner video, so every field below comes
            // from that inner object.
            if (video is GalleryUploadedVideo uploadedVideo)
            {
                video = uploadedVideo.UploadedVideo;
            }
            
            var videoMediaViewItem = new MediaViewItem()
            {
                MediaId = video?.Id.ToString(),
                MediaSource = video?.Links?.Where(x => x.IsVideoFile()).FirstOrDefault(),
                MediaThumbnail = video?.Links?.Where(x => x.IsImageFile()).FirstOrDefault(),
                MediaTitle = string.Format(AppResources.PostedBy, video?.UserName),
                MediaSubtitle = video?.Description ?? string.Empty,
                MediaFormatType = MediaFormatType.Video,
                MediaFormatIcon = ImageResourceManager.VideoWhite,
                Action = GalleryViewItemSelected,
                MediaOptions = mediaOptions,
                ShareableLink = video?.SelfLocation,
                GalleryId = video.VideoGalleryId
            };
            return videoMediaViewItem;
        }
        
        
        protected virtual async Task<IEnumerable<TeamGalleryVideo>?> GetGalleryVideos()
        {
            // This runs only when SetGalleryViewItemsAsync found a video gallery, so the task
            // sequence is not null when Task.WhenAll receives it.
            var galleryLoadingTasks = TeamGalleries?
                .Where(x => x is TeamVideoGallery)
                .Select(GetVideoGalleryPhotos);
            var galleries = await Task.WhenAll(galleryLoadingTasks);
            // Per-gallery lists are flattened and videos without links are dropped. DistinctBy
            // keeps the first video per Id, so one listed in two galleries appears once.
            return galleries?.SelectMany(photoGallery => photoGallery)
                            .Where(x => x.Links != null)
                            .DistinctBy(x => x.Id);
        }
        
        protected virtual async Task<IEnumerable<TeamGalleryPhoto>?> GetGalleryPhotos()
        {
            var galleryLoadingTasks = TeamGalleries?
                .Where(x => x is TeamPhotoGallery)
                .Select(GetPhotoGalleryPhotos);
            var galleries = await Task.WhenAll(galleryLoadingTasks);
            // Photos without a non-blank large thumbnail are dropped, since that URL becomes the
            // displayed source.
            return galleries?.SelectMany(photoGallery => photoGallery)
                            .Where(x => !string.IsNullOrWhiteSpace(x.Thumbnails?.Large))
                            .DistinctBy(x => x.Id);
        }
        
        protected virtual Task<List<TeamGalleryPhoto>> GetPhotoGalleryPhotos(TeamGallery teamGallery)
        {
            // The gallery Id is sent as a string, and forceUpdate decides whether the service may
            // return cached data.
            return TeamService.GetTeamPhotoGalleryAsync(teamGallery?.Id.ToString(), forceUpdate);
        }

        protected virtual Task<List<TeamGalleryVideo>> GetVideoGalleryPhotos(TeamGallery teamGallery)
        {
            return TeamService.GetTeamVideoGalleryAsync(teamGallery?.Id.ToString(), forceUpdate);
        }

        protected override void NavigateToMediaManagerPage(FileResult fileResult, bool isSelectingVideo)
        {
            // A photo goes to the first photo gallery and a video to the first video gallery;
            // GalleryId becomes 0 when no such gallery exists.
            var teamGallery = isSelectingVideo == false ? 
                                TeamGalleries?.FirstOrDefault(x => x is TeamPhotoGallery) : 
                                TeamGalleries?.FirstOrDefault(x => x is TeamVideoGallery);
            
            // The picked file's path serves as both source and thumbnail, so the manage page can
            // preview it before upload.
            var manageMediaViewItem = new MediaViewItem
            {
                MediaTitle = fileResult?.FileName,
                MediaFormatType = isSelectingVideo ? MediaFormatType.Video : MediaFormatType.Photo,
                MediaThumbnail = fileResult?.FullPath,
                MediaSource = fileResult?.FullPath,
                GalleryId = teamGallery?.Id ?? 0,
            };
            Navigation.NavigateTo(Routes.Instance.ManageMediaRoute, ManageMediaQueryProperty.Create(manageMediaViewItem), true);
        }
        
        public virtual void Receive(ReloadTeamGalleryMessage updatedMediaMessage)
        {
            // Only a value of true triggers a reload; false and null are ignored.
            if (updatedMediaMessage?.Value is true)
            {
                // The reload is posted to the main thread, so a message sent from a background
                // thread still updates the UI there.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    ReloadPage();
                });
            }
        }
    }
}

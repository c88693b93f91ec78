/*
 * Backs the media edit screen and its save action. Navigation supplies a MediaViewItem through the
 * query property, and Load copies its subtitle into the description entry. Saving picks one of two
 * paths by whether the item has a media id. An edit sends only a changed description to
 * TeamService. A new item gets a signed URL for a generated key, PUTs the file there, then posts a
 * gallery record pointing at that key. Both paths broadcast ReloadTeamGalleryMessage after a
 * server write and navigate back.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanvaNix.Features
{
    public static class ManageMediaQueryProperty
    {
        /// <summary>
        /// Returns null instead of an empty dictionary when no item is given, so an absent item
        /// yields no parameter set at all.
        /// </summary>
        public static Dictionary<string, object> Create(MediaViewItem mediaViewItem = null)
        {
            var dictionaryParams = new Dictionary<string, object>();

            if (mediaViewItem is not null)
                dictionaryParams.Add(nameof(MediaViewItem), mediaViewItem);

            return dictionaryParams.Count > 0 ? dictionaryParams : null;
        }
    }

    [QueryProperty(nameof(MediaViewItem), nameof(MediaViewItem))]
    public partial class ManageMediaViewModel : BaseViewModel
    {
        #region -- Public properties --

        [ObservableProperty]
        MediaViewItem mediaViewItem;

        public GenericEntryViewItem MediaDescriptionViewItem { get; set; }

        public ManageMediaPage ViewManager { get; set; }

        public TeamService TeamService { get; }

        /// <summary>
        /// Needs MediaViewItem to be set; a null, empty or whitespace id counts as a new item,
        /// which sends SaveMedia down the upload path.
        /// </summary>
        protected bool IsEditingMedia => !string.IsNullOrWhiteSpace(MediaViewItem.MediaId);

        #endregion

        #region -- Constructor --

        public ManageMediaViewModel(TeamService teamService)
        {
            TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

            ItemsInitialization();
        }

        #endregion

        #region -- ItemsInitialization --

        public virtual void ItemsInitialization()
        {
            // The entry item is created on a later main-thread pass, not synchronously, so
            // MediaDescriptionViewItem stays null until that pass runs.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                MediaDescriptionViewItem = new GenericEntryViewItem 
                { 
                    Title = AppResources.Description,
                    Value = string.Empty,
                    Placeholder = AppResources.Description,
                    ShowMessageError = false
                };
            });
        }

        #endregion

        #region -- Public methods --

        public virtual void Load()
        {
            ViewManager.UpdateTitle();

            // Prefills the entry with the current subtitle, or an empty string when there is no
            // item or no subtitle.
            MediaDescriptionViewItem.Value = MediaViewItem?.MediaSubtitle ?? string.Empty;
        }

        [RelayCommand]
        public virtual void SaveMedia()
        {
            // The chosen method starts running here; ExecuteTaskWithLoading receives a delegate
            // that returns this already-started task.
            var task = IsEditingMedia ? EditMediaAsync() : UploadNewMediaAsync();

            ExecuteTaskWithLoading(() => task);
        }

        /// <summary>
        /// By description, "Edit" just supports editing the description of
        /// the Gallery Media item.
        /// </summary>
        /// <returns></returns>
        protected virtual async Task EditMediaAsync()
        {
            var newMediaDescription = MediaDescriptionViewItem?.Value;
            var existingMediaDescription = MediaViewItem?.MediaSubtitle;

            // When EqualsIgnoreCase reports a match, no request is sent and the page returns with
            // the item unchanged.
            if (existingMediaDescription.EqualsIgnoreCase(newMediaDescription))
            {
                Navigation.NavigateBack(ViewMediaQueryProperty.Create(MediaViewItem));

                return;
            }

            var isVideo = MediaViewItem?.MediaFormatType == MediaFormatType.Video;
            // Photos and videos wrap the description in different request types and properties;
            // only Description is filled, so the update carries nothing else.
            BaseGalleryMediaRequest body = !isVideo ?
                new GalleryPhotoMediaRequest 
                { 
                    GalleryPhoto = new GalleryMedia 
                    {
                        Description = newMediaDescription
                    }
                } :
                new GalleryVideoMediaRequest
                {
                    UploadedVideo = new GalleryMedia
                    {
                        Description = newMediaDescription
                    }
                };

            _ = await TeamService.UpdateGalleryMediaAsync(body, MediaViewItem.MediaId);

            // The local item is updated after the server call, so the view page receives the new
            // subtitle through the navigation parameters.
            MediaViewItem.MediaSubtitle = newMediaDescription;

            WeakReferenceMessenger.Default.Send(new ReloadTeamGalleryMessage(reload: true));

            Navigation.NavigateBack(ViewMediaQueryProperty.Create(MediaViewItem));
        }

        protected virtual async Task UploadNewMediaAsync()
        {
            bool isVideoFile = MediaViewItem?.MediaSource?.IsVideoFile() ?? false;
            bool isGifFile = MediaViewItem?.MediaSource?.IsGifFile() ?? false;

            // The folder prefix follows the file type. For example, a video gets the key
            // tmp_video/ plus a new GUID, and that same GUID becomes the filename in the gallery
            // record.
            string s3ImageKey = isVideoFile
                ? "tmp_video"
                : "tmp_photo";

            var fileName = Guid.NewGuid().ToString();
            var s3Key = $"{s3ImageKey}/{fileName}";
            // Order matters: the signed URL is issued for this key, the file is uploaded to it,
            // and only then is the gallery record posted with the same key.
            var s3SignedURL = await GetS3SignedURLAsync(s3Key);

            await PutMediaAWSAsync(s3SignedURL, isVideoFile, isGifFile);
            await GetTeamGalleryMediaAsync(isVideoFile, s3Key, fileName);
            Navigation.NavigateBack();
        }

        protected virtual async Task<string> GetS3SignedURLAsync(string s3Key)
        {
            var response = await TeamService.PostS3SignedUrlAsync(s3Key);
            string signedUrl = response.SignedUrl;

            return signedUrl;
        }

        protected virtual async Task PutMediaAWSAsync(string signedUrl, bool isVideo, bool isGif)
        {
            // MediaSource is read as a local file path; for images, the opened stream is replaced
            // by the compressed one.
            Stream stream = File.OpenRead(MediaViewItem.MediaSource ?? string.Empty);

            if (!isVideo)
            {
                // Compress image to 1920 H x W 
                stream.Position = 0;
                stream = ImageCompressor.CompressImage(stream, 100, 1920);
            }

            // We then make a PUT request to the SignedUrl with the 
            // image in the body of the request.
            using var client = new HttpClient();
            using var content = new StreamContent(stream!);

            // GIFs are checked separately so they are sent as image/gif; any other non-video file
            // is labelled image/jpeg.
            var contentType = isVideo ? "video/mp4" : isGif ? "image/gif" : "image/jpeg";

            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);

            HttpResponseMessage response = await client.PutAsync(signedUrl, content);

            stream.Dispose();

            // A failed PUT throws, so UploadNewMediaAsync stops before the gallery record is
            // posted or navigation happens.
            if (!response.IsSuccessStatusCode)
            {
                throw new ArgumentException("Error Uploading to AWS");
            }
        }    

        protected virtual async Task GetTeamGalleryMediaAsync(bool isAddingTeamVideo, string s3Key, string fileName)
        {
            // The record is posted and its response discarded; the reload message then tells
            // gallery listeners to refetch.
            var body = GetBodyRequests(isAddingTeamVideo, s3Key, fileName);

            _ = await PostAndGetTeamMediaAsync(body);

            WeakReferenceMessenger.Default.Send(new ReloadTeamGalleryMessage(reload: true));
        }

        protected virtual BaseGalleryMediaRequest GetBodyRequests(bool isVideo, string s3Key, string fileName) 
        {
            var description = MediaDescriptionViewItem?.Value;
            // When MediaViewItem is null, the whole chain yields a null gallery id rather than
            // throwing.
            var galleryId = MediaViewItem?.GalleryId.ToString();
            var body = new BaseGalleryMediaRequest();
            var media = new GalleryMedia
            {
                Filename = fileName,
                Description = description,
                S3Key = s3Key
            };

            // Photos carry the id as PhotoGalleryId and the media as GalleryPhoto; videos use
            // VideoGalleryId and UploadedVideo.
            if (!isVideo)
            {
                body = new GalleryPhotoMediaRequest
                {
                    PhotoGalleryId = galleryId,
                    GalleryPhoto = media
                };
            }
            else
            {
                body = new GalleryVideoMediaRequest
                {
                    VideoGalleryId = galleryId,
                    UploadedVideo = media
                };
            }

            return body;
        }

        protected virtual async Task<TeamGalleryMedia> PostAndGetTeamMediaAsync(BaseGalleryMediaRequest body)
        {
            var teamGalleryMedia = await TeamService.PostGalleryMediaAsync(body);

            return teamGalleryMedia;
        }

        #endregion
    }
}

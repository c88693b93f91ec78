/*
 * Backs a page that shows one gallery media item, which arrives as a navigation query parameter or
 * later through a MediaUpdatedMessage broadcast. Load derives the video and options flags from the
 * item, so it must run after MediaViewItem is set. EditMediaAsync shows the item's options as an
 * action sheet and dispatches to edit navigation, delete, share or save. Saving downloads the
 * bytes, hands them to the photo album on the main thread, and receives the outcome through a
 * TaskCompletionSource kept in a field that the album callback completes.
 */
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using UIKit;

namespace LanvaNix.Features
{
    /// <summary>
    /// Carries a replacement MediaViewItem to every instance registered with the default weak
    /// messenger, which takes it in Receive.
    /// </summary>
    public class MediaUpdatedMessage : ValueChangedMessage<MediaViewItem>
    {
        public MediaUpdatedMessage(MediaViewItem value) : base(value)
        { }
    }

    public static class ViewMediaQueryProperty
    {
        /// <summary>
        /// Returns null rather than an empty dictionary when no item is given, so callers then pass
        /// no query parameters at all.
        /// </summary>
        public static Dictionary<string, object>? Create(MediaViewItem? mediaViewItem = null)
        {
            Dictionary<string, object> queryProperty = new();

            if (mediaViewItem != null)
            {
                queryProperty.Add(nameof(MediaViewItem), mediaViewItem);
            }

            return queryProperty.Count > 0 ? queryProperty : null;
        }
    }

    [QueryProperty(nameof(MediaViewItem), nameof(MediaViewItem))]
    public partial class ViewMediaPageViewModel : BaseViewModel, IRecipient<MediaUpdatedMessage>
    {
        /// <summary>
        /// Filled from the navigation query parameter of the same name and replaced by Receive.
        /// </summary>
        [ObservableProperty]
        MediaViewItem mediaViewItem;

        [ObservableProperty]
        bool isVideo;

        [ObservableProperty]
        bool hasMediaOptions;

        /// <summary>
        /// Shared between DownloadAndSaveImageAsync, which creates it, and the album callback set
        /// up in SaveImageToiOSGallery, which completes it with the outcome.
        /// </summary>
        private TaskCompletionSource<bool>? saveImageCompletion;

        public TeamService TeamService { get; }

        public ViewMediaPageViewModel(TeamService teamService)
        {
            TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));

            // A weak registration, so the messenger keeps no strong reference to this view model.
            WeakReferenceMessenger.Default.Register<MediaUpdatedMessage>(this);
        }

        public virtual void Load()
        {
            if (MediaViewItem == null)
            {
                return;
            }

            // For example, an item with Edit and Delete options gives true, while an empty option
            // list gives false.
            HasMediaOptions = MediaViewItem.MediaOptions.Count > 0;
            IsVideo = MediaViewItem?.MediaFormatType == MediaFormatType.Video;
        }

        protected virtual void ShareMedia()
        {
            if (!string.IsNullOrWhiteSpace(MediaViewItem?.ShareableLink))
            {
                ShareUtil.ShareText(MediaViewItem?.ShareableLink);
            }
        }

        [RelayCommand]
        protected virtual async Task EditMediaAsync()
        {
            var mediaOptions = MediaViewItem.MediaOptions.Select(e => e.ToString());

            // Each option is offered by its enum name, so the chosen string parses back into
            // MediaOptions; a cancel or any other non-matching result fails TryParse and nothing
            // happens.
            var result = await Alerts.DisplayActionSheetAsync(default, default, default, mediaOptions.ToArray());

            if (Enum.TryParse<MediaOptions>(result, out var selectedOption))
            {
                switch (selectedOption)
                {
                    case MediaOptions.Edit:
                        NavigateToEditMedia();
                        break;

                    case MediaOptions.Delete:
                        await DeleteMediaAsync();
                        break;

                    case MediaOptions.Share:
                        ShareMedia();
                        break;

                    case MediaOptions.Save:
                        await DownloadAndSaveImageAsync();
                        break;
                }
            }
        }

        protected virtual async Task DownloadAndSaveImageAsync()
        {
            using (var httpClient = new HttpClient())
            {
                byte[] imageBytes = await httpClient.GetByteArrayAsync(MediaViewItem?.MediaSource ?? MediaViewItem?.MediaThumbnail);

                bool imageSaved = false;
                // Completed either below with false when the image cannot be handed off, or later
                // by the album callback.
                var saveCompletion = new TaskCompletionSource<bool>();
                saveImageCompletion = saveCompletion;

                // The image is handed to UIKit on the main thread, and the awaited task below
                // waits for whichever completion comes first.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    imageSaved = SaveImageToiOSGallery(imageBytes);
                    if (!imageSaved) saveCompletion.TrySetResult(false);
                });


                if (await saveCompletion.Task)
                {
                    await Toast.Make("Media Saved", CommunityToolkit.Maui.Core.ToastDuration.Short, 14).Show();
                }
                else
                {
                    Alerts.DisplayAlert("Unable to Save Image");
                }
            }
        }

        protected virtual bool SaveImageToiOSGallery(byte[] imageBytes)
        {
            try
            {
                var image = new UIImage(NSData.FromArray(imageBytes));
                if (image == null) return false;
                // Captured locally so the callback completes the source of this save even if a
                // later save replaces the field.
                var completion = saveImageCompletion;

                image?.SaveToPhotosAlbum((image, error) =>
                {
                    // True only when the album reports no error.
                    completion?.TrySetResult(error == null);
                });
            }
            catch (Exception)
            {
                return false;
            }

            // True means the save was started, not finished; the final result comes through the
            // callback.
            return true;
        }

        protected virtual async Task DeleteMediaAsync()
        {
            var result = await Alerts.DisplayActionAlertAsync(AppResources.Areyousure, AppResources.AreYouSureYouWantToDeleteThisFromTheGallery, AppResources.Delete);

            if (result)
            {
                // The delete call, the broadcast and the navigation back run in that order, so
                // listeners learn of the deletion before the page closes.
                ExecuteTaskWithLoading(async () =>
                {
                    await TeamService.DeleteGalleryMediaItemAsync(MediaViewItem.MediaId, IsVideo);

                    WeakReferenceMessenger.Default.Send(new MediaDeletedMessage(MediaViewItem));

                    Navigation.NavigateBack();
                });
            }
        }

        protected virtual void NavigateToEditMedia()
        {
            Navigation.NavigateTo(Routes.Instance.ManageMediaRoute, ManageMediaQueryProperty.Create(MediaViewItem), true);
        }

        public virtual void Receive(MediaUpdatedMessage updatedMediaMessage)
        {
            // A null message or null value leaves the current item unchanged; HasMediaOptions and
            // IsVideo are not recomputed here.
            var mediaViewItem = updatedMediaMessage?.Value;

            if (mediaViewItem != null)
            {
                MediaViewItem = mediaViewItem;
            }
        }
    }
}

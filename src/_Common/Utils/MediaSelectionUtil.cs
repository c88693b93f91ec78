/*
 * Lets the user pick or capture a photo or video, then uploads it as an avatar.
 * GetSelectedMediaFileResultAsync shows an action sheet, checks the permission that choice needs,
 * and returns a FileResult from the picker or camera, or null on cancel, refusal or error. The
 * upload methods take that FileResult. Team and roster avatars go through a presigned-URL upload,
 * and the returned key is sent to the service. User personas instead receive compressed image
 * bytes as Base64. Services are resolved from Locator on every property access, so no state is
 * held between calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Media;
using Microsoft.Maui.Storage;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features;
using LanvaNix.Features.Account;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Model;

namespace LanvaNix._Common.Utils;

public static class MediaSelectionUtil
{
    /// <summary>
    /// Resolved anew on each access rather than cached; the upload methods are the only users of
    /// all three.
    /// </summary>
    static SEUserPersonaRefitProviderService personaProvider => Locator.GetService<LanvaNix.Services.SEUserPersonaRefitProviderService>();
    static TeamService teamService => Locator.GetService<TeamService>();
    static RosterService rosterService => Locator.GetService<RosterService>();

    // Image Profile
    internal static string GetProfileImage(Persona persona)
    {
        string imageUri = string.Empty;

        // Preference order is the first image typed crop, then the first crop_icon, then the first
        // image of any type; a null persona or an empty list yields the empty string.
        if (persona?.ProfileImages?.Count > 0)
        {
            // Try to get cropped image
            ProfileImage? profileImage = persona?.ProfileImages.FirstOrDefault(i => i.ImageType == "crop");

            // Image was not found, now try and find icon crop
            profileImage ??= persona?.ProfileImages.FirstOrDefault(i => i.ImageType == "crop_icon");


            // Do image url check last resort
            imageUri = profileImage?.Url ?? persona.ProfileImages.FirstOrDefault().Url;
        }

        return imageUri;
    }

    /// <summary>
    /// Null comes back when the sheet is cancelled or dismissed, because a null choice makes
    /// choice?.Equals produce null, which is not equal to false. Any choice other than the library
    /// option is treated as capture.
    /// </summary>
    public static async Task<FileResult> GetSelectedMediaFileResultAsync(bool isSelectingVideo = false)
    {
        // Get selected media
        var choice = await GetSelectedActionAlertAsync(isSelectingVideo);

        // Check choice
        if (choice?.Equals(AppResources.Cancel) == false)
        {
            bool isFromGallery = choice.Equals(AppResources.ChooseFromLibrary);

            // Get media path and name
            var mediaInfo = await GetMediaPathAndNameAsync(isFromGallery, isSelectingVideo);

            return mediaInfo;
        }

        return null;
    }

    static async Task<string> GetSelectedActionAlertAsync(bool isSelectingVideo)
    {
        string chooseFromLibrary = AppResources.ChooseFromLibrary;
        string takeNewImageOrVideo = isSelectingVideo? AppResources.TakeVideo : AppResources.TakePhoto;

        // The sheet has no title and no destructive button; the returned string is the tapped
        // button's text, which the caller compares against the same resources.
        string selecetedOption = await Alerts.DisplayActionSheetAsync(null, AppResources.Cancel, null, chooseFromLibrary, takeNewImageOrVideo);
        return selecetedOption;
    }

    /// <summary>
    /// A refused permission shows an alert and returns null, and an exception from the permission
    /// check or the picker is shown as an error alert instead of propagating, so callers get either
    /// a FileResult or null.
    /// </summary>
    static async Task<FileResult> GetMediaPathAndNameAsync(bool isFromGallery, bool selectingVideo)
    {
        try
        {
            var status = await CheckAndGetPermissionStatus(isFromGallery, selectingVideo);
            if (status == PermissionStatus.Granted)
            {
                var file = await GetMediaFileAsync(isFromGallery, selectingVideo);
                return file;
            }
            else
            {
                DisplayPermissionErrorAlert(status);
            }
            return null;
        }
        catch (Exception ex)
        {
            Alerts.DisplayErrorAlert(ex);
            return null;
        }
    }

    /// <summary>
    /// The title is the status name, such as Denied, except for Limited, which uses the
    /// gallery-restrictions text. A status without a case keeps the generic Error title and an
    /// empty message.
    /// </summary>
    static void DisplayPermissionErrorAlert(PermissionStatus status)
    {
        string statusString = AppResources.Error;
        string permissionErrorMessage = string.Empty;

        switch (status)
        {
            case PermissionStatus.Unknown:
                statusString = PermissionStatus.Unknown.ToString();
                permissionErrorMessage = AppResources.PermissionUnknownAlertMessage;
                break;
            case PermissionStatus.Denied:
                statusString = PermissionStatus.Denied.ToString();
                permissionErrorMessage = AppResources.PermissionDeniedAlertMessage;
                break;
            case PermissionStatus.Disabled:
                statusString = PermissionStatus.Disabled.ToString();
                permissionErrorMessage = AppResources.PermissionDisabledAlertMessage;
                break;
            case PermissionStatus.Restricted:
                statusString = PermissionStatus.Restricted.ToString();
                permissionErrorMessage = AppResources.PermissionRestrictedAlertMessage;
                break;
            case PermissionStatus.Limited:
                statusString = AppResources.GalleryRestrictions;
                permissionErrorMessage = AppResources.PermissionLimitedMessage;
                break;
        }

        Alerts.DisplayAlert(statusString, permissionErrorMessage);
    }

    /// <summary>
    /// Picked videos and captured photos are copied into the cache directory, so the result points
    /// at that copy. Picked photos and captured videos are returned as the picker gave them. A null
    /// picker result passes through SaveTakenMediaPathAsync as null.
    /// </summary>
    static async Task<FileResult> GetMediaFileAsync(bool isFromGallery, bool selectingVideo)
    {
        FileResult file;
        if (selectingVideo)
        {
            if (isFromGallery)
            {
                file = await MediaPicker.PickVideoAsync();
                file = await SaveTakenMediaPathAsync(file);
            }
            else
            {
                file = await MediaPicker.CaptureVideoAsync();
            }
        }
        else
        {
            if (isFromGallery)
            {
                file = await MediaPicker.PickPhotoAsync();
            }
            else
            {
                file = await MediaPicker.CapturePhotoAsync();
                file = await SaveTakenMediaPathAsync(file);
            }
        }

        return file;
    }

    /// <summary>
    /// Gallery video needs Media, gallery photo needs Photos, and any capture needs Camera.
    /// </summary>
    static async Task<PermissionStatus> CheckAndGetPermissionStatus(bool isFromGallery, bool selectingVideo)
    {
        return isFromGallery
            ? selectingVideo
                ? await CheckAndRequestMediaPermissionAsync()
                : await CheckAndRequestPhotosPermissionAsync()
            : await CheckAndRequestCameraPermissionAsync();
    }

    #region SingleFileNetworking
    /// <summary>
    /// Uploads the file, then sends the resulting asset key as the roster member's avatar value;
    /// returns null when no key came back.
    /// </summary>
    public async static Task<LanvaNix.Services.Models.RosterPersona> UpdateRosterPersonaAvatarAsync(string memberId, FileResult file)
    {
        string temporaryFilename = await GetAssetKeyAsync(file);
        if (!string.IsNullOrWhiteSpace(temporaryFilename))
        {
            var requestParameters = new LanvaNix.Services.Models.UpdateRosterAvatarImageRequest() { Value = temporaryFilename };
            var rosterPersona = await rosterService.UpdateRosteringPersonaByIdAsync(memberId, requestParameters);
            return rosterPersona;
        }

        return null;
    }

        /// <summary>
        /// Same flow as the roster update, but the key is put on the team through teamService.
        /// </summary>
        public async static Task<TSTeam> UpdateTeamAvatarAsync(string teamId, FileResult file)
        {
            string temporaryFilename = await GetAssetKeyAsync(file);
            if (!string.IsNullOrWhiteSpace(temporaryFilename))
            {
                var requestParameters = new LanvaNix.Services.Models.UpdateTeamAvatarImageRequest() { Value = temporaryFilename };
                var team = await teamService.PutTeamAvatarImageAsync(teamId, requestParameters);
                return team;
            }

            return null;
        }

        /// <summary>
        /// Asks the service for a presigned URL for the file name, then PUTs the raw file stream to
        /// that URL with the file's content type. A non-success status throws ArgumentException; a
        /// null presign response yields the empty string, which both callers treat as no upload.
        /// </summary>
        private async static Task<string> GetAssetKeyAsync(FileResult file)
        {
            var requestParameters = new LanvaNix.Services.Models.AssetsPresignRequest() { FileName = file?.FileName ?? "foo.jpg" };
            var response = await teamService.PostAssetsPresignAsync(requestParameters);
            if (response != null)
            {
                using (var httpClient = new System.Net.Http.HttpClient())
                {
                    var stream = await file.OpenReadAsync();
                    using (var content = new System.Net.Http.StreamContent(stream))
                    {
                        string contentType = file.ContentType;
                        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(contentType);
                        var httpResponse = await httpClient.PutAsync(response.SignedUrl, content);

                        if (!(httpResponse.IsSuccessStatusCode))
                        {
                            throw new ArgumentException("Error Uploading to AWS");
                        }

                        // Slashes in the key are percent-encoded, so a key such as a/b.jpg is
                        // returned as a%2Fb.jpg.
                        return response.Key.Replace("/", "%2F");
                    }
                }
            }

            return string.Empty;
        }

    #endregion

    #region Multiple file networking
    /// <summary>
    /// The image is compressed and embedded in the request as Base64 with a fixed JPEG file type
    /// taken from resources. Returns null for a null file or when compression yields no bytes.
    /// </summary>
    public async static Task<Persona> UserPersonaAvatarUpdateAsync(string userId, FileResult file)
    {
        if (file is null)
            return null;

        byte[] bytes = null;

        var stream = await file.OpenReadAsync();
        // From here on, only the compressed stream is read and disposed.
        stream = ImageCompressor.CompressImage(stream, 40, 1920);
        
        using (var memoryStream = new MemoryStream())
        {
            await stream.CopyToAsync(memoryStream);
            bytes = memoryStream.ToArray();
            stream.Dispose();
            memoryStream.Dispose();

            if (bytes.Length > 0)
            {
                var requestParameters = new LanvaNix.Services.Model.UpdateProfileImageRequest() { ProfileImageRequest = new LanvaNix.Services.Model.ProfileImageRequest() { FileType = AppResources.imagejpeg, FileName = file?.FileName ?? "foo.jpg", Data = Convert.ToBase64String(bytes) } };

                var persona = await personaProvider.UpdateUserPersonaProfileByIdAsync(userId, requestParameters);

                // Update AccountViewModel if Persona for our current logged in person has been updated.
                _ = WeakReferenceMessenger.Default.Send(new ForceUpdateAccountViewMessage(true));
                // This message carries null when the service returned no persona; both messages
                // are sent whichever userId was updated.
                _ = WeakReferenceMessenger.Default.Send(new UserAvatarUpdateItemMessage(persona?.GetAvatarUrl()));

                return persona;
            }
        }

        return null;
    }

    #endregion

    #region Permissions
    /// <summary>
    /// Requests only when the current status is not Granted; whatever the request returns,
    /// including Denied, is handed back for the caller to report.
    /// </summary>
    public async static Task<PermissionStatus> CheckAndRequestMediaPermissionAsync()
    {
        var status = await Permissions.CheckStatusAsync<Permissions.Media>();
        if (status == PermissionStatus.Granted)
            return status;

        status = await Permissions.RequestAsync<Permissions.Media>();
        return status;
    }

    /// <summary>
    /// Granted and Limited return at once without prompting. For Unknown, an explanatory alert
    /// comes first; if the user declines it, no system request is made and Unknown is returned,
    /// which the caller reports as an unknown-permission alert. Other statuses, such as Denied, go
    /// straight to the request.
    /// </summary>
    public async static Task<PermissionStatus> CheckAndRequestPhotosPermissionAsync()
    {
        var askForPermission = true;
        var status = await Permissions.CheckStatusAsync<Permissions.Photos>();

        if (status == PermissionStatus.Granted)
            return status;

        if (status == PermissionStatus.Limited)
            return status;

        if (status == PermissionStatus.Unknown)
        {
            var accepted = await Alerts.DisplayActionAlertAsync(AppResources.GalleryRestrictions, AppResources.GalleryRestrictionsMessage);
            askForPermission = accepted;
        }

        if (askForPermission)
            status = await Permissions.RequestAsync<Permissions.Photos>();

        return status;
    }

    static async Task<PermissionStatus> CheckAndRequestCameraPermissionAsync()
    {
        // A device without capture support reports Restricted without asking, so the caller shows
        // the restricted-permission alert.
        if (!MediaPicker.IsCaptureSupported)
            return PermissionStatus.Restricted;

        var status = await Permissions.CheckStatusAsync<Permissions.Camera>();

        if (status == PermissionStatus.Granted)
            return status;

        status = await Permissions.RequestAsync<Permissions.Camera>();

        return status;
    }

    /// <summary>
    /// Copies the media into the cache directory under its own file name and returns a dictionary
    /// with file_path and file_name entries; a null file returns null.
    /// </summary>
    public async static Task<Dictionary<string, string>> SaveAndGetMediaFilePathAndName(FileResult mediaFile)
    {
        if (mediaFile is null)
            return null;
        var newFile = Path.Combine(FileSystem.CacheDirectory, mediaFile.FileName);

        using (var stream = await mediaFile.OpenReadAsync())
        using (var newStream = File.OpenWrite(newFile))
        {
            await stream.CopyToAsync(newStream);
            var mediaInfo = new Dictionary<string, string>()
            {
                { "file_path", newFile },
                { "file_name", mediaFile.FileName }
            };
            return mediaInfo;
        }
    }

    /// <summary>
    /// Returns a FileResult for the cache copy with the original content type, so later reads come
    /// from the cache file; null input returns null.
    /// </summary>
    public async static Task<FileResult> SaveTakenMediaPathAsync(FileResult fileResult)
    {
        if (fileResult != default)
        {
            var mediaPath = Path.Combine(FileSystem.CacheDirectory, fileResult.FileName);

            using (var stream = await fileResult.OpenReadAsync())
            using (var newStream = File.OpenWrite(mediaPath))
            {
                await stream.CopyToAsync(newStream);
                var result = new FileResult(mediaPath, fileResult.ContentType);
                return result;
            }
        }
        return null;
    }


    #endregion
}

/*
 * Shared base for gallery screens. Loading calls the overridable SetGalleryViewItemsAsync and puts
 * the items on the main thread, or an empty collection with the empty-view flag set. A loading
 * error is held until the collection and tab bar are set, then rethrown as a
 * UserFriendlyException. When CanUploadMedia is true, a single plus button starts the upload flow:
 * it picks photo or video, opens the picker and navigates to the media manager. Each
 * MediaDeletedMessage triggers a page reload.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using LanvaNix.Common;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.Utils;
using LanvaNix.Library.Exceptions;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;


namespace LanvaNix.Features;

public partial class BaseGalleryViewModel : BaseViewModel, IRecipient<MediaDeletedMessage>
{
    [ObservableProperty]
    ObservableCollection<MediaViewItem> galleryItems;

    [ObservableProperty]
    string galleryTitle;

    [ObservableProperty]
    string galleryDescription;

    [ObservableProperty]
    bool showEmptyGalleryView;

    [ObservableProperty]
    bool canUploadMedia;

    [ObservableProperty]
    TabBarActionModel tabBarItems;

    /// <summary>
    /// Set from the load arguments at the start of each load and set to true by Receive. It is
    /// protected so derived classes can read it while producing items.
    /// </summary>
    protected bool forceUpdate = false;

    /// <summary>
    /// Together with arePhotosAllowed, this decides the upload flow: if both are true the user is
    /// asked for a type, if only this one is true a video is picked, and otherwise a photo is
    /// picked.
    /// </summary>
    protected bool areVideoAllowed;

    protected bool arePhotosAllowed;

    /// <summary>
    /// Refreshed from AuthService before items are requested on each load, so overrides of
    /// SetGalleryViewItemsAsync see the current value.
    /// </summary>
    protected Persona currentUserPersona;

    public TeamService TeamService { get; }

    public AuthenticationService AuthService { get; }

    //
    // - Constructors
    //

    public BaseGalleryViewModel(
        TeamService teamService,
        AuthenticationService authenticationService)
    {
        TeamService = teamService ?? throw new ArgumentNullException(nameof(teamService));
        AuthService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));

        GalleryTitle = string.Empty;
        GalleryDescription = AppResources.Gallery;
        ShowEmptyGalleryView = false;

        // WeakReferenceMessenger holds recipients weakly, so this registration alone does not keep
        // the view model alive.
        WeakReferenceMessenger.Default.Register<MediaDeletedMessage>(this);
    }

    //
    // - Inherited
    //

    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        forceUpdate = loadArgs.ForceDataReload;

        currentUserPersona = await AuthService.GetUserSelfPersonaAsync(false);

        // The error is captured rather than thrown, so the view still gets a collection and the
        // tab bar before the failure is reported.
        Exception galleryError = null;
        List<MediaViewItem> galleryItems = null;

        try
        {
            galleryItems = await SetGalleryViewItemsAsync();
        }
        catch (Exception ex)
        {
            galleryError = ex;
        }

        SetTabBar();

        // pass gallery to view
        MainThread.BeginInvokeOnMainThread(() =>
        {
            // A null list from a failed load and an empty list both produce an empty collection
            // with ShowEmptyGalleryView set to true.
            if (galleryItems != null && galleryItems.Count > 0)
            {
                GalleryItems = new ObservableCollection<MediaViewItem>(galleryItems);
                ShowEmptyGalleryView = false;
            }
            else
            {
                GalleryItems = new ObservableCollection<MediaViewItem>();
                ShowEmptyGalleryView = true;
            }
        });
        
        if (galleryError != null)
        {
            throw new UserFriendlyException("Unable to Load Gallery", "An error ocurred while loading the team gallery.", galleryError);
        }
    }

    /// <summary>
    /// The default returns no items, so a gallery that does not override this shows the empty view.
    /// </summary>
    protected virtual Task<List<MediaViewItem>> SetGalleryViewItemsAsync()
    {
        return Task.FromResult(new List<MediaViewItem>());
    }

    protected virtual void SetTabBar()
    {
        // The null check on TabBarItems builds the upload button only once; later loads keep the
        // existing model.
        if (CanUploadMedia && TabBarItems == null)
        {
            var tabBarItems = new ObservableCollection<TabBarActionItem>()
            {
                new TabBarActionItem()
                {
                    ActionItemImage = ImageResourceManager.PlusBlue,
                    ActionItemCommand = new Command(ExecuteUploadingMedia)
                }
            };

            MainThread.InvokeOnMainThreadAsync(() => TabBarItems = new TabBarActionModel(tabBarItems));
        }
    }

    //
    // - Event Handling
    //

    protected virtual void ExecuteUploadingMedia()
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                // if only videos can be added, return true
                // if only photos can be added, return false
                bool isAddingVideo = areVideoAllowed;

                if (areVideoAllowed && arePhotosAllowed)
                {
                    // determine if user is adding video or photo
                    var mediaType = await SelectMediaTypeAlertAsync();

                    // A dismissed sheet or the cancel text ends the flow before any picker opens.
                    if (mediaType == null || mediaType.Equals(AppResources.Cancel))
                    {
                        return;
                    }

                    // The result is compared with the localized button text, so a tap on the image
                    // button leaves isAddingVideo false.
                    isAddingVideo = mediaType.Equals(AppResources.Video);
                }

                var fileResult = await GetSelectedMediaFileResult(isAddingVideo);

                if (fileResult != null)
                {
                    NavigateToMediaManagerPage(fileResult, isAddingVideo);
                }
            }
            catch (Exception ex)
            {
                // This runs inside the main-thread callback, so errors from the sheet, the picker
                // or navigation are handled here and never reach the caller.
                HandleError(ex);
            }
        });
    }

    protected virtual void NavigateToMediaManagerPage(FileResult fileResult, bool isSelectingVideo)
    {
        Navigation.NavigateTo(Routes.Instance.ManageMediaRoute);
    }

    protected virtual async Task<FileResult> GetSelectedMediaFileResult(bool isSelectingVideo)
    {
        return await MediaSelectionUtil.GetSelectedMediaFileResultAsync(isSelectingVideo);
    }

    protected virtual async Task<string> SelectMediaTypeAlertAsync()
    {
        string title = AppResources.SelectMediaType;
        string videoUploadType = AppResources.Video;
        string photoUploadType = AppResources.Image;

        // Cancel and destruction are null, so the sheet offers only the image and video buttons.
        var action = await Alerts.DisplayActionSheetAsync(title, cancel: null, destruction: null, buttons: new string[] { photoUploadType, videoUploadType });

        return action;
    }

    protected virtual void GalleryViewItemSelected(ViewItem viewItem)
    {
        // Other ViewItem kinds are ignored; a media item is passed to the view page through
        // ViewMediaQueryProperty.
        if (viewItem is MediaViewItem item)
        {
            Navigation.NavigateTo(Routes.Instance.ViewMediaPageRoute, ViewMediaQueryProperty.Create(item));
        }
    }

    //
    // - Message Handling
    //

    public virtual void Receive(MediaDeletedMessage deletedMediaMessage)
    {
        // The message content is not inspected: any deletion marks the data stale and reloads the
        // whole page.
        forceUpdate = true;
        ReloadPage();
    }
}

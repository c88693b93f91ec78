/*
 * Lets a signed-in user view and toggle each team's notification, reminder and media flags for the
 * current device. A page load fetches the user's teams and wraps each one in a TeamSettingItem. It
 * then loads each team's saved settings into a shared cache and rebuilds the bound collection on
 * the main thread. Adding an item to the collection subscribes to its property changes, so a
 * toggle updates the cached settings and queues a repository update. Those updates are committed
 * when the page disappears, and logging out clears the user, repository, cache and items.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.ApplicationModel;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Settings.Notifications;

namespace LanvaNix.Features.Settings;

public partial class TeamNotificationsViewModel : BaseViewModel
{
    #region Fields

    protected bool hasMoreItemsToLoad;

    [ObservableProperty] private ObservableCollection<ViewItem> items;

    /// <summary>
    /// Only the first page of up to 200 teams is requested, because neither value changes in this
    /// class.
    /// </summary>
    protected int pageNumber = 1;
    protected int pageSize = 200;

    #endregion

    public TeamNotificationsViewModel(TeamService teamService, DeviceInfoService deviceInfo,
        AuthenticationService authService)
    {
        AuthService = authService;
        TeamService = teamService;
        DeviceInfo = deviceInfo;

        AuthService.LogOutSuccess -=
            OnLogOutSuccess;
        AuthService.LogOutSuccess += OnLogOutSuccess;

        Items = new ObservableCollection<ViewItem>();
        // The handler must be attached before any items are added, so that every item added later
        // gets its PropertyChanged subscription.
        Items.CollectionChanged -= ItemsCollectionChanged;
        Items.CollectionChanged += ItemsCollectionChanged;

        // A concurrent dictionary is used because LoadNotificationSettingsAsync runs for all teams
        // at once under Task.WhenAll, and its continuations may write from different threads.
        Settings = new ConcurrentDictionary<string, TeamNotificationSettings>();
    }


    #region Properties

    protected TeamService TeamService { get; }
    protected DeviceInfoService DeviceInfo { get; }
    protected AuthenticationService AuthService { get; }

    protected OAuthUser User { get; set; }

    protected TeamNotificationsRepository SettingsRepo { get; set; }
    protected IDictionary<string, TeamNotificationSettings> Settings { get; }

    #endregion

    #region Methods

    public override void OnPageDissapearing()
    {
        base.OnPageDissapearing();

        // This writes the updates queued by HandleSettingChanged. The repository is null if no
        // user has been loaded since start-up or the last logout.
        SettingsRepo?.CommitUpdates();
    }

    protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
    {
        // The user is cached across loads until logout. If nobody is authenticated, nothing is
        // loaded and Items stay as they were.
        User ??= await AuthService.GetAuthenticatedUserAsync();
        if (User == null) return;
        SettingsRepo ??= new TeamNotificationsRepository(User.Uuid, DeviceInfo.DeviceId);

        var teams = await LoadTeamsAsync(pageNumber, pageSize);
        var newItems = teams.Select(BuildTeamViewItem).ToList() ?? [];
        // WhenAll enumerates this lazy sequence and starts one load per item. The returned values
        // are not used, because each load stores its result in Settings.
        var loadingTasks = newItems.Select(LoadNotificationSettingsAsync);
        await Task.WhenAll(loadingTasks);

        // On the UI Thread, process the items returned
        MainThread.BeginInvokeOnMainThread(() => { ProcessTeamSettingItems(newItems); });
    }

    protected TeamSettingItem BuildTeamViewItem(TSTeam team)
    {
        return new TeamSettingItem
        {
            Team = team,
            Avatar = new AvatarComponentModel
            {
                ImageUrl = team?.GetTeamImage(),
                HasShadow = false,
                HeightRequest = 36,
                PlaceholderLetters = team?.Name?.GetInitials()
            }
        };
    }

    protected virtual async Task<IList<TSTeam>> LoadTeamsAsync(int pageNumber, int pageSize)
    {
        var response = await TeamService.GetMyTeamsAsync(pageNumber, pageSize);

        return response?.Result ?? [];
    }

    protected virtual async Task<TeamNotificationSettings> LoadNotificationSettingsAsync(TeamSettingItem item)
    {
        var teamId = item.TeamId;

        TeamNotificationSettings settings = null;

        // If we haven't loaded the settings for this team yet, load them from the responsitory
        if (!Settings.TryGetValue(teamId, out settings))
        {
            // If two calls for the same team both miss the cache, both load it. TryAdd then keeps
            // the first result, although each call returns its own.
            settings = await SettingsRepo.GetAsync(teamId);

            // Only assign after the load has completed
            Settings.TryAdd(teamId, settings);
        }

        return settings;
    }

    protected virtual void ProcessTeamSettingItems(List<TeamSettingItem> newItems)
    {
        // NOTE: process the newItems on the MainThread instead of asynchronously using Parallel/Linq.
        Items.Clear();
        foreach (var item in newItems ?? [])
        {
            // NOTE: it is possible that we get settings that are not part of our items (due to paging on the teams request)
            if (Settings.TryGetValue(item.TeamId, out var itemSettings))
            {
                // These assignments raise PropertyChanged, but the item is not yet in Items and
                // has no handler, so loading does not queue updates back to the repository.
                item.GameEventNotifications = itemSettings.Notifications;
                item.GameEventReminders = itemSettings.Reminders;
                item.MediaNotifications = itemSettings.Media;
            }

            // Adding the item runs ItemsCollectionChanged, which subscribes to its later toggles.
            Items.Add(item);
        }
    }

    private void ItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // The casts assume every item is a TeamSettingItem. Any other ViewItem would throw
        // InvalidCastException.
        if (e.NewItems != null)
            foreach (TeamSettingItem x in e.NewItems)
                x.PropertyChanged += SettingItemPropertyChanged;

        if (e.OldItems != null)
            foreach (TeamSettingItem x in e.OldItems)
                x.PropertyChanged -= SettingItemPropertyChanged;
    }

    private void SettingItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(TeamSettingItem.GameEventNotifications) or nameof(TeamSettingItem.GameEventReminders)
            or nameof(TeamSettingItem.MediaNotifications))
        {
            var item = (TeamSettingItem)sender;
            HandleSettingChanged(item);
        }
    }

    private void HandleSettingChanged(TeamSettingItem item)
    {
        var teamId = item.TeamId;

        // A toggle for a team with no cached settings, for example after logout cleared the cache,
        // is dropped. Otherwise the cached object is changed in place and queued.
        if (Settings.TryGetValue(teamId, out var settings))
        {
            settings.Notifications = item.GameEventNotifications;
            settings.Reminders = item.GameEventReminders;
            settings.Media = item.MediaNotifications;

            SettingsRepo.QueueUpdate(teamId, settings);
        }
    }

    private void OnLogOutSuccess(object sender, LogOutSuccessEventArgs e)
    {
        User = null;
        SettingsRepo = null;
        // Items are cleared later on the main thread, while the settings cache is cleared at once
        // on the calling thread.
        MainThread.BeginInvokeOnMainThread(Items.Clear);
        Settings.Clear();

        SetNeedsPageLoad();
    }

    #endregion
}

/// <summary>
///     Minimum viable item to display in the UI
/// </summary>
public partial class TeamSettingItem : ViewItem
{
    /// <summary>
    /// The generated GameEventNotifications property raises the PropertyChanged event that the view
    /// model watches. The same holds for the two fields below.
    /// </summary>
    [ObservableProperty] public bool gameEventNotifications;

    [ObservableProperty] public bool gameEventReminders;

    [ObservableProperty] public bool mediaNotifications;
    public TSTeam Team { get; set; }

    /// <summary>
    /// This value is the cache key. ConcurrentDictionary throws ArgumentNullException if a team
    /// without an Id reaches it.
    /// </summary>
    public string TeamId => Team?.Id;
    public string TeamName => Team?.Name;
    public string TeamOrgName => Team?.OrgDetails?.Name ?? string.Empty;
    public string TeamMainProgram => Team?.ProgramPrimaryText ?? string.Empty;

    /// <summary>
    /// An org "North" with program "U12" gives "North - U12". When both are empty, the result is "
    /// - ".
    /// </summary>
    public string TeamDescription => string.Join(" - ", [TeamOrgName, TeamMainProgram]);

    public AvatarComponentModel Avatar { get; set; }
}

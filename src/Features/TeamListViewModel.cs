/*
 * Drives a paged list of the signed-in user's teams for a MAUI page, held as an observable
 * collection of view items. LoadPageAsync checks sign-in and permission together, sets the
 * greeting and avatar, then builds the first page through GetHomeItemsAsync. TryLoadMoreItems and
 * LoadMoreItemsAsync append later pages once the trailing load-more row is reached. Messenger
 * messages add, update or remove teams, and the logout event empties the list and flags the page
 * for another load. The permission and currentPage fields are shared by these paths, and
 * collection edits made from background work are posted to the main thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Features
{
    public partial class TeamListViewModel : _Common.BaseViewModel, IRecipient<TeamListDeleteItemMessage>, IRecipient<TeamListAddItemMessage>, IRecipient<TeamListUpdateItemMessage>, IRecipient<UserAvatarUpdateItemMessage>
    {
        protected Services.TeamService teamService;

        protected Services.Authentication.AuthenticationService authenticationService;

        protected bool HasMoreItemsToLoad { get; set; }

        /// <summary>
        /// currentPage is reset to 1 by GetHomeItemsAsync and raised before each next-page request.
        /// perPage is both the request size and the test for more pages: a next page that returns
        /// exactly 10 teams is treated as possibly followed by another.
        /// </summary>
        protected int currentPage = 1, perPage = 10;

        /// <summary>
        /// Passed to CanCreateAndEditEventOrGame when items are built, so it must be loaded before
        /// GetHomeItemsAsync runs; it stays null until the first load finishes.
        /// </summary>
        protected Services.Authentication.UserPermission permission;

        [ObservableProperty]
        bool showEmptyListView;

        [ObservableProperty]
        string userFirstName;

        /// <summary>
        /// When teams exist, this holds a header at index 0 and then team items, ending in either
        /// one LoadMoreViewItem or at most one ad item.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<_Common.Cells.Models.ViewItem> items;

        [ObservableProperty]
        _Common.Cells.Models.AvatarImageComponentModel avatarImageModel;

        /// <summary>
        /// Set by TryLoadMoreItems and cleared at the end of LoadMoreItemsAsync, so only one
        /// next-page load runs at a time.
        /// </summary>
        public bool IsLoadingMoreItems { get; set; }

		public TeamListViewModel(Services.Authentication.AuthenticationService authenticationService, Services.TeamService teamService)
		{
            this.authenticationService = authenticationService;

            this.teamService = teamService;

            // The handler is removed again in Dispose.
            this.authenticationService.LogOutSuccess += AuthenticationServiceLogOutSuccess;

            WeakReferenceMessenger.Default.Register<TeamListDeleteItemMessage>(this);

            WeakReferenceMessenger.Default.Register<TeamListAddItemMessage>(this);

            WeakReferenceMessenger.Default.Register<TeamListUpdateItemMessage>(this);

            WeakReferenceMessenger.Default.Register<UserAvatarUpdateItemMessage>(this);
        }

        protected override async Task LoadPageAsync(PageLoadArgs loadArgs)
        {
            // Both requests start before either is awaited, so they run at the same time, and
            // WhenAll rethrows if either one fails.
            var isAuthenticatedTask = authenticationService.IsAuthenticatedAsync();

            var permissionTask = authenticationService.GetUserPermissionAsync();

            await Task.WhenAll(new Task[] { isAuthenticatedTask, permissionTask });

            // Both tasks have finished after WhenAll, so reading Result here does not block.
            var isAuthenticated = isAuthenticatedTask?.Result ?? false;

            permission = permissionTask?.Result;

            if (isAuthenticated)
            {
                var profile = await authenticationService.GetAuthenticatedUserAsync();

                UserFirstName = string.Format(AppResourceManager["HiUserName"].ToString(), profile?.FirstName);

                // Takes the first persona whose Type equals the self resource string; when none
                // matches, ImageUrl below is null.
                var persona = (await authenticationService.GetAuthenticatedUserPersonasAsync())?.FirstOrDefault(u => u.Type == Resources.Strings.AppResources.self);

                AvatarImageModel = new _Common.Cells.Models.AvatarImageComponentModel
                {
                    HeightRequest = 48,
                    PlaceholderLetters = (profile.FirstName + " " + profile.LastName).GetInitials(),
                    ImageUrl = persona?.GetAvatarUrl()
                };

                var items = await GetHomeItemsAsync();

                Items = new ObservableCollection<_Common.Cells.Models.ViewItem>(items);

                // Items was just assigned, so this is true only when no team came back, because
                // the header is added only alongside at least one team.
                ShowEmptyListView = Items == null || Items.Count == 0;
            }
            else
            {
                // An unauthenticated user gets the login page as a modal, and Items is left as it
                // was.
                _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.LoginPageRoute, shouldDisplayModal: true);
            }
        }

        /// <summary>
        /// Builds the first page. For example, 10 teams with pagination LastPage false and
        /// TotalPages 3 give the header, 10 team rows and a load-more row, 12 items in all; with
        /// LastPage true they give the header, the teams and an ad when ads are on.
        /// </summary>
        protected virtual async Task<IList<_Common.Cells.Models.ViewItem>> GetHomeItemsAsync()
        {
            // Resetting here makes a reload start from page one even after earlier next-page loads
            // have raised the counter.
            currentPage = 1;

            var teamApiResponse = await teamService.GetMyTeamsAsync(currentPage, perPage);

            // A null response or null Result gives an empty list, which is returned without a
            // header.
            var items = teamApiResponse?.Result?.Select(BuildTeamViewItemAsync).ToList() ?? new List<_Common.Cells.Models.ViewItem>();

            if (items?.Count >= 1)
            {
                items.Insert(0, new TeamHomeHeaderItem
                {
                    Title = AppResourceManager["Teams"].ToString(),
                    AddTeamText = AppResourceManager["AddTeam"].ToString(),
                    AddTeamCommand = new Command(NavigateToAddTeam)
                });

                var page = teamApiResponse?.Metadata?.Pagination;

                // More pages are assumed only when the metadata explicitly says LastPage is false
                // and TotalPages is positive; missing metadata counts as no more pages.
                var hasMoreItemsToLoad = (page?.LastPage is false && page?.TotalPages > 0);

                if (hasMoreItemsToLoad)
                {
                    items.Add(new _Common.Cells.Models.LoadMoreViewItem());
                }
                else
                {
                    AddAdsToListIfNeeded(items);
                }
            }

            return items;
        }

        /// <summary>
        /// Starts a next-page load only when the last row is the load-more placeholder and no load
        /// is running. It needs Items to hold at least one row, because Last throws on an empty
        /// sequence.
        /// </summary>
        public virtual void TryLoadMoreItems()
        {
            var lastElement = Items.Last();

            if (lastElement is _Common.Cells.Models.LoadMoreViewItem && !IsLoadingMoreItems)
            {
                IsLoadingMoreItems = true;

                // The load runs off the UI thread and is not awaited; LoadMoreItemsAsync clears
                // the flag itself.
                Task.Run(LoadMoreItemsAsync);
            }
        }

        /// <summary>
        /// Every path ends the same way: the trailing load-more row is removed, and then either new
        /// rows or an ad are appended. Unlike the first page, later pages judge whether more remain
        /// by the result count alone. For example, 4 teams with perPage 10 mean no more pages, so
        /// an ad is appended.
        /// </summary>
        protected virtual async Task LoadMoreItemsAsync()
        {
            try
            {
                currentPage++;

                var teamApiResponse = await teamService.GetMyTeamsAsync(currentPage, perPage);

                if(teamApiResponse != null && teamApiResponse?.Result?.Count >= 1)
                {
                    var moreItems = teamApiResponse?.Result?.Select(BuildTeamViewItemAsync).ToList() ?? new List<_Common.Cells.Models.ViewItem>();

                    var last = Items.LastOrDefault();

                    if (last is _Common.Cells.Models.LoadMoreViewItem)
                    {
                        // This removal is posted before the batch of additions below, so the
                        // placeholder is gone before the new rows land at the end.
                        MainThread.BeginInvokeOnMainThread(delegate { Items.Remove(last); });
                    }

                    // A full page adds a new load-more row even when it was the last page; the
                    // following request then returns no teams and takes the else branch, which
                    // only removes that row.
                    var hasMoreItemsToLoad = teamApiResponse?.Result?.Count == perPage;

                    MainThread.BeginInvokeOnMainThread(delegate
                    {
                        foreach (var item in moreItems)
                        {
                            Items.Add(item);
                        }

                        if (hasMoreItemsToLoad)
                        {
                            Items.Add(new _Common.Cells.Models.LoadMoreViewItem());
                        }
                        else
                        {
                            AddAdsToListIfNeeded(Items);
                        }
                    });
                }
                else
                {
                    // An empty or null page marks the end of the list.
                    var last = Items.LastOrDefault();

                    if (last is _Common.Cells.Models.LoadMoreViewItem)
                    {
                        MainThread.BeginInvokeOnMainThread(delegate { Items.Remove(last); });
                    }

                    MainThread.BeginInvokeOnMainThread(delegate { AddAdsToListIfNeeded(Items); });
                }
            }
            catch (Exception ex)
            {
                var errorString = ex.Message;

                // On any failure the list is finished as if it had ended, so no load-more row is
                // left that could never load.
                var last = Items.LastOrDefault();

                if (last is _Common.Cells.Models.LoadMoreViewItem)
                {
                    MainThread.BeginInvokeOnMainThread(delegate { Items.Remove(last); });
                }

                MainThread.BeginInvokeOnMainThread(delegate { AddAdsToListIfNeeded(Items); });
            }

            // Reached on every path, including after an exception, so later TryLoadMoreItems calls
            // can start another load; the posted main-thread edits may still be pending at this
            // point.
            IsLoadingMoreItems = false;
        }

        /// <summary>
        /// A team where the user is only a fan (fan, not admin, not their own team) gets a
        /// TeamHomeOnlyFanItem with a 46-high avatar and only the more-options and details
        /// commands. Every other team gets a TeamHomeItem, with chat only for admin or own teams
        /// and add-event only when the permission allows it.
        /// </summary>
        protected _Common.Cells.Models.ViewItem BuildTeamViewItemAsync(Services.Model.TSTeam team)
        {
            var canCreateAndEditEvent = team.CanCreateAndEditEventOrGame(permission);

            if (team.IsFan() && !team.IsAdmin && !team.IsMyTeam())
            {
                return new TeamHomeOnlyFanItem
                {
                    Team = team,
                    AvatarImageModel = new _Common.Cells.Models.AvatarImageComponentModel()
                    {
                        ImageUrl = team.GetTeamImage(),
                        HeightRequest = 46,
                        PlaceholderLetters = team.GetTeamImage() == null ? team.Name.GetInitials() : null,
                        BackgroundColor = team.GetAvatarColor(),
                        HasShadow = false
                    },
                    ShowMoreOptionCommand = new Command<TeamHomeItem>(OnMoreOptionClicked),
                    ShowTeamDetailsCommand = new Command<TeamHomeItem>(NavigateToTeamDetails)
                };
            }

            // Placeholder initials are set only when the team has no image.
            return new TeamHomeItem
            {
                Team = team,
                AvatarImageModel = new _Common.Cells.Models.AvatarImageComponentModel()
                {
                    ImageUrl = team.GetTeamImage(),
                    HeightRequest = 48,
                    PlaceholderLetters = team.GetTeamImage() == null ? team.Name.GetInitials() : null,
                    BackgroundColor = team.GetAvatarColor(),
                    HasShadow = false
                },
                ShowChatCommand = team.IsAdmin || team.IsMyTeam() ? new Command<TeamHomeItem>(OnChatClicked) : null,
                AddEventCommand = canCreateAndEditEvent ? new Command<TeamHomeItem>(OnAddEventOptionClicked) : null,
                ShowMoreOptionCommand = new Command<TeamHomeItem>(OnMoreOptionClicked),
                ShowTeamDetailsCommand = new Command<TeamHomeItem>(NavigateToTeamDetails)
            };
        }

        /// <summary>
        /// Appends at most one ad, and only when ads are enabled, the list is not empty or null and
        /// holds no AdViewItem yet. The generic parameter lets it take both the List built for the
        /// first page and the ObservableCollection.
        /// </summary>
        protected virtual void AddAdsToListIfNeeded<T>(T list) where T : ICollection<_Common.Cells.Models.ViewItem>
        {
            var hasAds = AdsManager.ShowAds && list?.Count > 0 && !list.Any(x => x is _Common.Cells.Models.AdViewItem);

            if (hasAds)
            {
                list.Add(CreateAdViewItem());
            }
        }

        /// <summary>
        /// A banner ad with a fixed height of 50, using the unit id from AdsManager.
        /// </summary>
        protected virtual _Common.Cells.Models.ViewItem CreateAdViewItem()
        {
            return new _Common.Cells.Models.AdViewItem()
            {
                UnitId = AdsManager.BannerUnitId,
                Height = 50,
            };
        }

        protected virtual async Task RemoveTeamAsync(TeamHomeItem team)
        {
            var teamName = team?.Team?.Name ?? string.Empty;

            // Teams the user is rostered on get an extra warning in front of the standard removal
            // text.
            var message = team.IsMyTeam ? Resources.Strings.AppResources.RemoveRosteredTeamMessage + " " : string.Empty;

            message += string.Format(Resources.Strings.AppResources.RemoveTeamMessage, teamName);

            var confirmed = await _Common.Utils.Alerts.DisplayActionAlertAsync(Resources.Strings.AppResources.RemoveTeam, message, Resources.Strings.AppResources.Remove);

            if (confirmed)
            {
                // The removal runs through the base class loading helper, and the list changes
                // only after the service call returns.
                ExecuteTaskWithLoading(async () =>
                {
                    await teamService.RemoveFavoriteTeamAsync(team?.Team?.Id);

                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        Items.Remove(team);

                        // Header and ad rows remain after the last team is removed, so only
                        // TeamHomeItem rows are counted, and Clear removes the leftover rows
                        // before the empty view is shown.
                        if (!Items.Any(x => x is TeamHomeItem))
                        {
                            Items.Clear();

                            ShowEmptyListView = true;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// The RelayCommand attribute makes the toolkit generate a command property for this
        /// method, as it does for the other attributed methods below.
        /// </summary>
        [RelayCommand]
        protected virtual void NavigateToAddTeam()
        {
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.AddTeamRoute, shouldDisplayModal: true);
        }

        [RelayCommand]
        protected virtual void NavigateToHelpWebView()
        {
            WebView.WebViewItem webViewModel = new WebView.WebViewItem()
            {
                Title = Resources.Strings.AppResources.FindAndFollowTeams,
                Url = Resources.Strings.AppResources.FindFollowTeamsUrl
            };

            // The web view item is passed under the key "WebViewItem", which the receiving page
            // has to read.
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.Webview, new Dictionary<string, object> { { "WebViewItem", webViewModel } }, shouldDisplayModal: true);
        }

        [RelayCommand]
        protected virtual void NavigateToUserProfile()
        {
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.AccountRoute, shouldDisplayModal: true);
        }

        [RelayCommand]
        void NavigateToSearchTeam()
        {
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.SearchTeamRoute, shouldDisplayModal: true);
        }

        /// <summary>
        /// The labels are read before the background task starts, and the chosen action is matched
        /// to them by string equality. Cancel or dismissal matches none of them and does nothing.
        /// </summary>
        protected virtual void OnMoreOptionClicked(TeamHomeItem team)
        {
            var viewTeamAction = AppResourceManager["ViewTeam"].ToString();
            var shareTeamAction = AppResourceManager["ShareTeam"].ToString();
            var removeTeamAction = AppResourceManager["RemoveTeam"].ToString();
            var cancelAction = AppResourceManager["Cancel"].ToString();

            Task.Run(async () =>
            {
                var action = await _Common.Utils.Alerts.DisplayActionSheetAsync(team.TeamName, cancelAction, null, viewTeamAction, shareTeamAction, removeTeamAction);

                if (action == viewTeamAction)
                {
                    NavigateToTeamDetails(team);
                }
                else if (action == shareTeamAction)
                {
                    _Common.Utils.ShareUtil.ShareTeam(team?.Team?.Id);
                }
                else if (action == removeTeamAction)
                {
                    await RemoveTeamAsync(team);
                }
            });
        }

        protected virtual void OnAddEventOptionClicked(TeamHomeItem team)
        {
            // The action sheet offers add-event and add-game; any other result, such as cancel,
            // does nothing.
            Task.Run(async () =>
            {
                var addEventAction = AppResourceManager["AddEvent"].ToString();
                var addGameAction = AppResourceManager["AddGame"].ToString();
                var cancelAction = AppResourceManager["Cancel"].ToString();

                var action = await _Common.Utils.Alerts.DisplayActionSheetAsync(team.TeamName, cancelAction, null, addEventAction, addGameAction);

                if (action == addEventAction) 
                {
                    OnAddEventClicked(team);
                }
                else if (action == addGameAction)
                { 
                    OnAddGameClicked(team);
                }
            });
        }

        protected virtual void OnChatClicked(TeamHomeItem team)
        {
            var teamId = team?.Team?.Id;

            // The team id is passed as both arguments to the chat link builder; it is null when
            // the item has no team.
            var url = Services.AppLinks.AppLinkBuilder.GetChatDetailsUri(teamId, teamId);

            AppLinkHelper.HandleAppLinkUrl(url);
        }

        protected virtual void OnAddEventClicked(TeamHomeItem team) 
        {
            // The new event form is preset to the current date and time; adding a game below does
            // the same.
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditEventRoute, ManageEventQueryProperty.Create(team: team.Team, SelectedDate: DateTime.Now), shouldDisplayModal: true);
        }

        protected virtual void OnAddGameClicked(TeamHomeItem team)
        {
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.CreateOrEditGameRoute, AddGame.ManageGameQueryProperty.Create(team: team.Team, SelectedDate: DateTime.Now), shouldDisplayModal: true);
        }

        protected virtual void NavigateToTeamDetails(TeamHomeItem team)
        {
            _Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.TeamDetailsRoute, TeamDetailsQueryProperty.Create(team: team.Team), shouldDisplayModal: true);
        }

        /// <summary>
        /// Only the logout handler is detached here; the messenger registrations are not removed in
        /// this method.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            authenticationService.LogOutSuccess -= AuthenticationServiceLogOutSuccess;
        }

        /// <summary>
        /// Flags the page to load again through the base class and swaps in an empty collection, so
        /// the signed-out user's teams are no longer listed.
        /// </summary>
        protected virtual void AuthenticationServiceLogOutSuccess(object sender, Services.Authentication.LogOutSuccessEventArgs e)
        {
            SetNeedsPageLoad();

            Items = new ObservableCollection<_Common.Cells.Models.ViewItem>();
        }

        /// <summary>
        /// Updates the image URL of the avatar model already on screen rather than building a new
        /// model.
        /// </summary>
        public virtual void Receive(UserAvatarUpdateItemMessage message)
        {
            if (message != null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    AvatarImageModel.ImageUrl = message?.Value;
                    authenticationService.GetAuthenticatedUserAsync(true);
                });
            }
        }

        /// <summary>
        /// Finds the row by team id; as in RemoveTeamAsync, removing the last team clears the
        /// header and ad rows and shows the empty view.
        /// </summary>
        public virtual void Receive(TeamListDeleteItemMessage message)
        {
            if (message?.Value is null)
            {
                return;
            }

            var oldItem = Items.OfType<TeamHomeItem>().FirstOrDefault(x => x.Team.Id.Equals(message.Value.Id));

            if(oldItem is not null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
					Items.Remove(oldItem);

                    if (!Items.Any(x => x is TeamHomeItem))
                    {
                        Items.Clear();

                        ShowEmptyListView = true;
                    }
				});
            }
        }

        /// <summary>
        /// Rebuilds the whole first page instead of inserting one row, refreshing the permission
        /// first so the new rows use the current value; the collection is replaced and the empty
        /// view hidden.
        /// </summary>
        public virtual void Receive(TeamListAddItemMessage message)
        {
            if (message?.Value is null)
            {
                return;
            }

            Task.Run(async () => 
            {
                permission = await authenticationService.GetUserPermissionAsync();

                var items = await GetHomeItemsAsync();

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Items = new ObservableCollection<_Common.Cells.Models.ViewItem>(items);

                    ShowEmptyListView = false;
                });
            });
        }

        /// <summary>
        /// Rebuilds the matching row from the incoming team and puts it at the same index, so its
        /// place in the list is kept.
        /// </summary>
        public virtual void Receive(TeamListUpdateItemMessage message)
        {
            if (message?.Value is null)
            {
                return;
            }

            var oldItem = Items?.OfType<TeamHomeItem>()?.FirstOrDefault(x => x?.Team?.Id == message?.Value?.Id);

            if (oldItem is not null)
            {
                // IsAdmin and TriggerRosterPersonas are copied from the row's current team onto
                // the incoming one before rebuilding, so the admin-based commands and this data
                // carry over into the new row.
                message.Value.IsAdmin = oldItem.Team?.IsAdmin ?? false;

                message.Value.TriggerRosterPersonas = oldItem.Team?.TriggerRosterPersonas;

                var modifiedItem = BuildTeamViewItemAsync(message.Value);

                var pos = Items.IndexOf(oldItem);

                MainThread.BeginInvokeOnMainThread(() => { Items[pos] = modifiedItem; });
            }
        }
    }
}

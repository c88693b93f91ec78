/*
 * Shows the signed-in user's chat channels as ChannelViewItem rows and sets ShowEmptyListView when
 * there are none. The list reloads on every page appearance. Channel add and remove events and
 * unread-count changes are listened to only while the page is visible: they are registered on
 * appearing and unregistered on disappearing and in Dispose. Each row gets two callbacks from this
 * view model, one that navigates to the chat and one that opens an options action sheet. A
 * successful logout clears the list.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Utils;
using LanvaNix.Common;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Chat;

namespace LanvaNix.Features.Chat
{
    public partial class ChatListViewModel : BaseViewModel
    {
        /// <summary>
        /// The generated Items property raises change notifications. Loading replaces the whole
        /// collection instead of clearing it, so bindings pick up the new instance.
        /// </summary>
        [ObservableProperty]
        ObservableCollection<ChannelViewItem> items;

        [ObservableProperty]
        bool showEmptyListView;

        /// <summary>
        /// ViewManager is optional. When it is null, choosing Settings in the options sheet does
        /// nothing.
        /// </summary>
        public IChatListViewManager ViewManager { get; set; }

        protected IChatService ChatService { get; }
        
        protected TeamChannelUnreadService UnreadService { get; }

        protected AuthenticationService AuthService { get; } 
        
        protected RosterService RosterService { get; }

        public ChatListViewModel(IChatService chatService, TeamChannelUnreadService unreadService, 
            AuthenticationService authService, RosterService rosterService)
        {
            //// Services
            this.ChatService = chatService ?? throw new ArgumentNullException(nameof(chatService));
            this.UnreadService = unreadService ?? throw new ArgumentNullException(nameof(unreadService));
            this.AuthService = authService ?? throw new ArgumentNullException(nameof(authService));
            this.RosterService = rosterService ?? throw new ArgumentNullException(nameof(rosterService));

            //// AuthService
            this.AuthService.LogOutSuccess -= this.AuthenticationServiceLogOutSuccess;
            // Removing the handler before adding it keeps this instance subscribed at most once.
            this.AuthService.LogOutSuccess += this.AuthenticationServiceLogOutSuccess;

            //// Properties
            this.Items = new ObservableCollection<ChannelViewItem>();
        }

        public override void OnPageAppearing()
        {
            base.OnPageAppearing();

            // Events are heard only while the page is visible. They are paired with the unregister
            // call in OnPageDissapearing.
            this.RegisterChatEvents();
        }

        public override void OnPageDissapearing()
        {
            base.OnPageDissapearing();

            this.UnregisterChatEvents();
        }

        /// <summary>
        /// Reloading on each appearance picks up channel changes that happened while the page was
        /// hidden and its events were unregistered.
        /// </summary>
        public override PageLoadBehavior PageLoadBehavior => PageLoadBehavior.ReloadOnEveryAppearance;

        protected override async Task LoadPageAsync(PageLoadArgs loadArgs) 
        {
            //// Load
            if (await this.AuthService.IsAuthenticatedAsync())
            {
                var user = await this.AuthService.GetAuthenticatedUserAsync(false);

                var items = await this.ChatService.GetChatChannelsByUserAsync(user.Uuid.ToString());

                // A null or empty result ends with an empty collection and ShowEmptyListView set
                // to true.
                if (items != null && items.Count > 0)
                {
                    var itemList = items.Select(this.CreateChannelViewItem).ToList();

                    this.Items = new ObservableCollection<ChannelViewItem>(itemList);

                    this.ShowEmptyListView = false;
                }
                else
                {
                    this.Items = new ObservableCollection<ChannelViewItem>();
                    this.ShowEmptyListView = true;
                }
            }
        }

        protected ChannelViewItem CreateChannelViewItem(ChatChannel channel)
        {
            // Each Users entry becomes a participant, with its key as Id and its value as the
            // ChatUser. A null channel or a null Users collection gives an empty list instead of
            // null.
            var participants = channel?.Users?.Select(x => new ChatParticipantViewItem
            {
                Value = x.Value,
                Id = x.Key
            })?.ToList() ?? new System.Collections.Generic.List<ChatParticipantViewItem>();

            return new ChannelViewItem
            {
                Value = channel,
                Action = this.OnChannelSelected,
                ShowOptionsAction = this.ShowChannelOptions,
                Participants = participants
            };
        }

        protected virtual void ShowChannelOptions(ChannelViewItem channel)
        {
            // Starting the sheet without awaiting it lets the long-press command return at once.
            Task.Run(() => ShowChannelOptionsAsync(channel));
        }

        protected virtual async Task ShowChannelOptionsAsync(ChannelViewItem channel)
        {
            // The label follows the current state: a muted channel offers Unmute and an unmuted
            // one offers Mute.
            var muteToggleAction = channel.IsMuted ? Resources.Strings.AppResources.Unmute : Resources.Strings.AppResources.Mute;

            var action = await Alerts.DisplayActionSheetAsync(channel.Title, 
                this.AppResourceManager[Resources.Strings.AppResources.Cancel].ToString(), 
                null, 
                new[] { 
                    Resources.Strings.AppResources.Settings, 
                    muteToggleAction
                });

            // Only the Settings choice leads anywhere here. It passes the row to the view manager.
            if (action == Resources.Strings.AppResources.Settings)
            {
                this.ViewManager?.NavigateToSettings(channel);
            }
        }

        protected virtual void OnChannelSelected(LanvaNix._Common.Cells.Models.ViewItem viewItem)
        {
            // The item goes into the chat route's query property. The final true argument is
            // passed through to NavigateTo.
            var channelViewItem = viewItem as ChannelViewItem;

            Navigation.NavigateTo(Routes.Instance.ChatRoute, ChatQueryProperty.Create(channelViewItem), true);
        }

        protected virtual void AuthenticationServiceLogOutSuccess(object sender, LogOutSuccessEventArgs e)
        {
            // Logging out drops every shown channel.
            this.Items = new ObservableCollection<ChannelViewItem>();
        }

        #region Chat Events

        public virtual void RegisterChatEvents()
        {
            this.ChatService.OnChatChannelAdded += ChatServiceOnChatChannelAdded;
            this.ChatService.OnChatChannelRemoved += ChatServiceOnChatChannelRemoved;
            this.UnreadService.UnreadCountChanged += ChannelUnreadCountChanged;
        }

        public virtual void UnregisterChatEvents()
        {
            this.ChatService.OnChatChannelAdded -= ChatServiceOnChatChannelAdded;
            this.ChatService.OnChatChannelRemoved -= ChatServiceOnChatChannelRemoved;
            this.UnreadService.UnreadCountChanged -= ChannelUnreadCountChanged;
        }

        protected virtual void ChatServiceOnChatChannelRemoved(object sender, ChatChannelEventArgs e) 
        {
            if (e.Channel != null) 
            {
                // Rows are matched by ChannelId, not by object identity.
                var channel = this.Items.FirstOrDefault(x => x.Value.ChannelId.Equals(e.Channel.ChannelId));

                if (channel != null) {
                    // The bound collection is changed on the main thread because the view observes
                    // it.
                    Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() => {
                        this.Items.Remove(channel);
                    });
                }
            }
        }

        protected virtual void ChatServiceOnChatChannelAdded(object sender, ChatChannelEventArgs e)
        {
            if (e.Channel != null)
            {
                var channel = e.Channel;

                // The duplicate check runs before dispatching to the main thread, so a channel
                // already in the list is not added a second time.
                if (!Items.Any(x => x.Value.ChannelId.Equals(channel.ChannelId)))
                {
                    Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() => {
                        this.Items.Add(CreateChannelViewItem(channel));
                    });
                }
            }
        }

        protected virtual void ChannelUnreadCountChanged(object sender, EventArgs e) 
        {
            // Any unread change reloads the whole page instead of updating one row.
            this.LoadPage();
        }

        #endregion
    
        #region IDisposable

        public override void Dispose() 
        {
            base.Dispose();

            this.ViewManager = null;

            //// AuthService
            this.AuthService.LogOutSuccess -= this.AuthenticationServiceLogOutSuccess;

            // This also removes the chat event handlers, in case the page never disappeared before
            // disposal.
            this.UnregisterChatEvents();
        }

        #endregion
    }
}

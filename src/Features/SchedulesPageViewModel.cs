/*
 * View model for a schedule page that shows a calendar, either for one team passed in by
 * navigation or, when none is passed, as a general schedule. The constructor subscribes to seven
 * event and event-series messages on the weak-reference messenger and to login and logout events.
 * Each message handler forwards its payload to the calendar view model reached through
 * ViewManager, and login and logout reset that calendar. LoadPageAsync decides whether this is a
 * team schedule and builds the team tab bar once. Tapping RSVP fills the attendee bottom sheet,
 * and a changed attendee response is saved through CalendarService and reported back through the
 * stored callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common;
using LanvaNix._Common.Components;
using LanvaNix.Common;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.AddGame;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix._Common.Utils;
using Event = LanvaNix.Services.Models.Event;

namespace LanvaNix.Features
{
    [QueryProperty(nameof(Team), "TSTeam")]
    public partial class SchedulePageViewModel : BaseViewModel,
        IRecipient<EventAddedMessage>,
        IRecipient<EventChangedMessage>,
        IRecipient<EventDeletedMessage>,
        IRecipient<EventRsvpChangedMessage>,
        IRecipient<EventSerieAddedMessage>,
        IRecipient<EventSerieUpdatedMessage>,
        IRecipient<EventSerieDeletedMessage>
    {
        [ObservableProperty]
        ObservableCollection<EventAttendeeItem> selectedAttendees;

        /// <summary>
        /// Set by OnRsvpTapped from the number of attendees shown.
        /// </summary>
        [ObservableProperty]
        double attendeesViewHeight;

        [ObservableProperty]
        string rsvpSubtitle;

        [ObservableProperty]
        bool isTeamSchedule;

        [ObservableProperty]
        TabBarActionModel tabBarItems;

        public SchedulesPage ViewManager { get; set; }

        public TSTeam Team { get; set; }

        protected CalendarService CalendarService { get; }
        protected AuthenticationService AuthenticationService { get; }

        /// <summary>
        /// Holds only the callback from the most recent RSVP tap and is called with the new
        /// attendee first and the old one second.
        /// </summary>
        protected Action<EventAttendee, EventAttendee> RsvpResponseChangedCallback { get; set; }

        public SchedulePageViewModel(
            CalendarService calendarService,
            AuthenticationService authenticationService)
        {
            CalendarService = calendarService ?? throw new ArgumentNullException(nameof(calendarService));
            AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));

            // The weak-reference messenger does not keep this view model alive through these
            // registrations.
            WeakReferenceMessenger.Default.Register<EventAddedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventChangedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventDeletedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventRsvpChangedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventSerieAddedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventSerieUpdatedMessage>(this);
            WeakReferenceMessenger.Default.Register<EventSerieDeletedMessage>(this);

            // These are ordinary event subscriptions, so Dispose has to remove them.
            AuthenticationService.LogOutSuccess += AuthenticationServiceLogOutSuccess;
            AuthenticationService.AuthenticationSuccess += AuthenticationServiceAuthenticationSuccess;
        }

        protected async override Task LoadPageAsync(PageLoadArgs loadArgs)
        {
            // Recomputed on every load, and SetTabBarAsync relies on it being set first.
            IsTeamSchedule = !(Team is null);
            await SetTabBarAsync();
        }

        protected virtual void AuthenticationServiceAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
        {
            ViewManager?.CalendarViewModel?.ResetCalendar();
        }

        protected virtual void AuthenticationServiceLogOutSuccess(object sender, LogOutSuccessEventArgs e)
        {
            ViewManager?.CalendarViewModel?.HardResetCalendar();
        }

        public virtual void OnRsvpTapped(Event eventItem, Action<EventAttendee, EventAttendee> RsvpResponseChanged)
        {
            // Each attendee item is wired to the more-options and response handlers below; a null
            // event gives a null list, and nothing is shown.
            List<EventAttendeeItem> attendees = eventItem?.Attendees(
                ShowAttendeeMoreOptions, ChangeAttendeeResponse, 72);

            // The callback is replaced even when there are no attendees to show.
            RsvpResponseChangedCallback = RsvpResponseChanged;

            if (attendees?.Count > 0)
            {
                SelectedAttendees = new ObservableCollection<EventAttendeeItem>(attendees);
                List<string> subtitle = new List<string>();

                // Date and title are joined with " - ", for example "Mar 05, 6:30 PM - Practice";
                // if one is missing, only the other is shown, with no separator.
                string dateTime = eventItem?.StartDateTime.ConvertToLocalTime()?.ToString("MMM dd, h:mm tt");
                if (!string.IsNullOrEmpty(dateTime))
                {
                    subtitle.Add(dateTime);
                }

                string eventTitle = eventItem?.EventTitle();
                if (!string.IsNullOrWhiteSpace(eventTitle))
                {
                    subtitle.Add(eventTitle);
                }

                string rsvpSubtitle = string.Join(" - ", subtitle);
                RsvpSubtitle = rsvpSubtitle;

                // A fixed base plus a height per attendee row, for example 3 attendees give 110 +
                // 3 × 104.5 = 423.5.
                AttendeesViewHeight = 110 + (attendees.Count * 104.5);
                // The task is discarded, so this method returns before the sheet is shown and
                // needs ViewManager to be set.
                _ = Task.Run(ViewManager.ShowAttendeeBottomViewAsync);
            }
        }

        protected virtual void ShowAttendeeMoreOptions(EventAttendeeItem attendeeItem)
        {
            _ = Task.Run(async () =>
            {
                // The single option reads as add or edit depending on whether the attendee already
                // has a note.
                string noteOption = string.IsNullOrWhiteSpace(attendeeItem.Attendee.Note) ? AppResources.AddNote : AppResources.EditNote;
                string title = attendeeItem.Attendee.Name;
                await Alerts.DisplayActionSheetAsync(title: title,
                    cancel: AppResources.Cancel,
                    destruction: null,
                    buttons: new string[] { noteOption });
            });
        }

        protected virtual void ChangeAttendeeResponse(EventAttendeeItem item, EventAttendeeResponse response)
        {
            _ = Task.Run(async () =>
            {
                // A null result is treated as a failed update, and the item keeps its current
                // attendee.
                EventAttendee newAttendeeResponse =
                    await CalendarService.UpdateEventAttendeeAsync(item.Attendee, response, null);

                if (newAttendeeResponse is not null)
                {
                    item.ShowAllOptions = false;
                    // The callback runs before item.Attendee is replaced, so it still gets the old
                    // attendee as its second argument.
                    RsvpResponseChangedCallback?.Invoke(newAttendeeResponse, item.Attendee);
                    item.Attendee = newAttendeeResponse;
                }

                // Runs on both success and failure, so the options are rebuilt from whichever
                // attendee the item now holds.
                item.InitializeResponseOption();
            });
        }

        protected virtual async Task SetTabBarAsync()
        {
            // The tab bar is built only once, and only for team schedules; later loads keep the
            // existing one.
            if (IsTeamSchedule && TabBarItems is null)
            {
                // Subscribe comes first, then a spacer, and the add item is appended only when the
                // team allows creating events or games.
                List<TabBarActionItem> tabBarItems = new List<TabBarActionItem>()
                {
                    new TabBarActionItem()
                    {
                        ActionItemImage = ImageResourceManager.CalendarSubscription,
                        ActionItemTitle = AppResources.Subscribe,
                        ActionItemCommand = new Command(CalendarSubscription)
                    },
                    new TabBarActionItem { IsEmptySpace = true }
                };

                // Team is not null here because IsTeamSchedule was derived from it.
                if (await Team?.CanCreateAndEditEventOrGameAsync())
                {
                    tabBarItems.Add(new TabBarActionItem
                    {
                        ActionItemImage = ImageResourceManager.CalendarAddBlue,
                        ActionItemTitle = AppResources.Event,
                        ActionItemCommand = new Command(AddEventOrGame)
                    });
                }

                // The awaited permission check may resume off the UI thread, so the bound property
                // is assigned on the main thread.
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    TabBarItems = new TabBarActionModel(new ObservableCollection<TabBarActionItem>(tabBarItems));
                });
            }
        }

        protected virtual void CalendarSubscription()
        {
            Navigation.NavigateTo(Routes.Instance.CalendarSubscriptionRoute,
                CalendarSubscriptionQueryProperty.Create(team: Team), animate: true);
        }

        protected virtual void AddEventOrGame()
        {
            _ = Task.Run(async () =>
            {
                // The chosen label is compared with these strings; cancelling or dismissing the
                // sheet matches neither, so nothing happens.
                var addEventAction = AppResourceManager["AddEvent"].ToString();
                var addGameAction = AppResourceManager["AddGame"].ToString();

                // Falls back to the current time when no calendar or selected date is available.
                DateTime selectedDate = ViewManager?.CalendarViewModel?.SelectedDate ?? DateTime.Now;
                var result = await Alerts.DisplayActionSheetAsync(title: Team.Name,
                        cancel: AppResourceManager["Cancel"].ToString(),
                        destruction: null,
                        buttons: new[] { addEventAction, addGameAction });
                if (result == addEventAction)
                {
                    OnAddEventClicked(Team, selectedDate);
                }
                else if (result == addGameAction)
                {
                    OnAddGameClicked(Team, selectedDate);
                }
            });
        }

        protected virtual void OnAddEventClicked(TSTeam team, DateTime selectedDate)
        {
            Navigation.NavigateTo(Routes.Instance.CreateOrEditEventRoute,
                queryProperties: ManageEventQueryProperty.Create(SelectedDate: selectedDate,
                team: team), animate: true);
        }

        protected virtual void OnAddGameClicked(TSTeam team, DateTime selectedDate)
        {
            Navigation.NavigateTo(Routes.Instance.CreateOrEditGameRoute,
                queryProperties: ManageGameQueryProperty.Create(team: team, SelectedDate: selectedDate), animate: true);
        }

        public override void Dispose()
        {
            // Removing the handlers stops the authentication service from calling into this view
            // model after it is disposed.
            AuthenticationService.LogOutSuccess -= AuthenticationServiceLogOutSuccess;
            AuthenticationService.AuthenticationSuccess -= AuthenticationServiceAuthenticationSuccess;
            base.Dispose();
        }

        #region Messages

        /// <summary>
        /// Every handler in this region ignores null messages and null payloads and does nothing
        /// when no calendar view model is reachable.
        /// </summary>
        public virtual void Receive(EventChangedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventUpdated(message.Value);
            }
        }

        public virtual void Receive(EventDeletedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventRemoved(message.Value);
            }
        }

        /// <summary>
        /// An RSVP change goes through the same calendar update path as any other event change.
        /// </summary>
        public virtual void Receive(EventRsvpChangedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventUpdated(message.Value);
            }
        }

        public virtual void Receive(EventAddedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventAdded(message.Value);
            }
        }

        public virtual void Receive(EventSerieAddedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventSerieAdded(message.Value);
            }
        }

        public virtual void Receive(EventSerieUpdatedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventSerieUpdated(message.Value);
            }
        }

        /// <summary>
        /// A deleted series is passed to the same OnEventSerieUpdated path as an updated series.
        /// </summary>
        public virtual void Receive(EventSerieDeletedMessage message)
        {
            if (message?.Value is not null)
            {
                ViewManager?.CalendarViewModel?.OnEventSerieUpdated(message.Value);
            }
        }

        #endregion
    }

    /// <summary>
    /// Pairs the time data was fetched with whether that fetch succeeded.
    /// </summary>
    public class WrapperFetchDataInfo
    {
        public DateTime DataFetched { get; set; }

        public bool Successful { get; set; }
    }
}

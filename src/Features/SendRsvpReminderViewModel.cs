/*
 * Drives the screen for sending RSVP reminders, using a record passed in through navigation. Load
 * must run after the record is set: it builds the four response-status toggles from the record's
 * per-status counts and, when an event is present, fills the event detail rows. The send command
 * checks that at least one toggle is active, then runs the send through the loading wrapper. The
 * send posts the selected statuses with team, event and roster role, and navigates back after the
 * call returns.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    [QueryProperty(nameof(SendRsvpReminderRecord), nameof(SendRsvpReminderRecord))]
    public partial class SendRsvpReminderViewModel : BaseViewModel
    {
        /// <summary>
        /// SetToggles replaces these items wholesale; their Active flags are what SendReminders
        /// reads.
        /// </summary>
        [ObservableProperty] GenericRadioButtonViewItem noResponseToggleViewItem;
        [ObservableProperty] GenericRadioButtonViewItem maybeToggleViewItem;
        [ObservableProperty] GenericRadioButtonViewItem noToggleViewItem;
        [ObservableProperty] GenericRadioButtonViewItem yesToggleViewItem;

        [ObservableProperty] EventDetailItem eventName;
        [ObservableProperty] EventDetailItem eventDate;
        [ObservableProperty] EventDetailItem eventTime;
        [ObservableProperty] EventDetailItem eventLocation;

        [ObservableProperty] string sendTo;

        /// <summary>
        /// IsVisible lets the view hide a row whose text is empty or whitespace.
        /// </summary>
        public record EventDetailItem(bool IsVisible, string DetailInfo);

        public SendRsvpReminderPage ViewManager { get; set; }
        /// <summary>
        /// Set through the QueryProperty attribute and may be null, so the derived properties below
        /// use null-conditional access.
        /// </summary>
        public EventDetailsViewModel.SendRsvpReminderRecord SendRsvpReminderRecord { get; set; }

        protected SECalendarRefitProviderServices CalendarProvider { get; }
        protected virtual Event Event => SendRsvpReminderRecord?.Event;
        protected virtual bool IsStaff => SendRsvpReminderRecord?.IsStaff ?? false;
        /// <summary>
        /// Feeds both the SendTo label and the request body, e.g. "staff" when IsStaff is true and
        /// "player" otherwise.
        /// </summary>
        protected virtual string RosterRole => IsStaff ? "staff" : "player";

        public SendRsvpReminderViewModel(SECalendarRefitProviderServices calendarProvider)
        {
            CalendarProvider = calendarProvider ?? throw new ArgumentNullException(nameof(calendarProvider));
        }

        public virtual void Load()
        {
            // The role is appended directly to the resource text, with nothing inserted between
            // them.
            SendTo = AppResources.SendTo + RosterRole;

            SetToggles();
            if(Event is not null) SetEventDetails();
        }

        protected virtual void SetToggles()
        {
            // Only this toggle starts active, and only when its count is above zero; with a null
            // record the comparison is false, so it is inactive and disabled and the title ends in
            // "()".
            NoResponseToggleViewItem = new()
            {
                Active = SendRsvpReminderRecord?.NoResponsesCount > 0,
                Title = $"{AppResources.NoResponse} ({SendRsvpReminderRecord?.NoResponsesCount})",
                Enable = SendRsvpReminderRecord?.NoResponsesCount > 0
            };
            // A zero count disables the item, e.g. MaybeCount 0 gives the Maybe text followed by
            // "(0)" and Enable false.
            MaybeToggleViewItem = new()
            {
                Title = $"{AppResources.Maybe} ({SendRsvpReminderRecord?.MaybeCount})",
                Enable = SendRsvpReminderRecord?.MaybeCount > 0
            };
            NoToggleViewItem = new()
            {
                Title = $"{AppResources.No} ({SendRsvpReminderRecord?.NoCount})",
                Enable = SendRsvpReminderRecord?.NoCount > 0
            };
            YesToggleViewItem = new()
            {
                ShowSeparator = false,
                Title = $"{AppResources.Yes} ({SendRsvpReminderRecord?.YesCount})",
                Enable = SendRsvpReminderRecord?.YesCount > 0
            };
        }

        protected virtual void SetEventDetails()
        {
            var eventTitle = Event?.Title ?? string.Empty;
            // The pattern gives weekday, full month name, two-digit day and four-digit year from
            // the start time converted to local time.
            var eventDate = $"{Event?.StartDateTime.ConvertToLocalTime():dddd, MMMM dd, yyyy}";
            // A missing time falls back to the TBD resource text, so this row shows whenever that
            // text is not blank.
            var eventTime = SendRsvpReminderRecord?.EventTime ?? AppResources.TimeTBD;
            var eventLocationName = Event?.LocationName ?? string.Empty;
            var eventLocationAddress = Event?.LocationAddress ?? string.Empty;

            // The row shows if either part is non-blank; the two parts are joined with a space, so
            // a missing part leaves a leading or trailing space.
            var eventLocationIsVisibile = !string.IsNullOrWhiteSpace(eventLocationName) ||
                                          !string.IsNullOrWhiteSpace(eventLocationAddress);

            EventName = new(!string.IsNullOrWhiteSpace(eventTitle), eventTitle);
            EventDate = new(!string.IsNullOrWhiteSpace(eventDate), eventDate);
            EventTime = new(!string.IsNullOrWhiteSpace(eventTime), eventTime);
            EventLocation = new(eventLocationIsVisibile, eventLocationName + " " + eventLocationAddress);
        }

        [RelayCommand]
        public virtual void SendRsvpReminder()
        {
            // With all four toggles off there is nobody to remind, so the alert names the role and
            // the page stays open without calling the service.
            var noStatusSelected = NoResponseToggleViewItem.Active == false &&
                                   MaybeToggleViewItem.Active == false &&
                                   NoToggleViewItem.Active == false &&
                                   YesToggleViewItem.Active == false;

            if (noStatusSelected)
            {
                Alerts.DisplayAlert(null, String.Format(AppResources.SelectWhoToSendRemindersTo, RosterRole));
                return;
            }
            ExecuteTaskWithLoading(SendReminders);
        }

        protected virtual async Task SendReminders()
        {
            // Both ids are null when there is no event.
            var teamId = Event?.EventTeam()?.Id;
            var eventId = Event?.Id;
            // Inactive toggles add empty strings instead of being left out, so the list always has
            // four entries in the order no_response, maybe, no, yes; only Maybe active gives ["",
            // "maybe", "", ""].
            var statusToSendTo = new List<string>
            {
                NoResponseToggleViewItem.Active ? "no_response" : string.Empty,
                MaybeToggleViewItem.Active ? "maybe" : string.Empty,
                NoToggleViewItem.Active ? "no" : string.Empty,
                YesToggleViewItem.Active ? "yes" : string.Empty
            };

            var reminderBody = new RsvpRemindBody
            {
                TeamId = teamId,
                EventId = eventId,
                SelectedResponsesToSendRemindersTo = statusToSendTo,
                RosterRole = RosterRole
            };
            // Navigation back follows the awaited call, so if the send throws the page is not
            // left.
            await CalendarProvider.SendRsvpReminder(reminderBody);
            Navigation.NavigateBack();
        }

    }
}

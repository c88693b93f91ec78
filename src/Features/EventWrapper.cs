/*
 * Wraps schedule items for a day list, each giving a numeric Id through DayWrapper.
 * ZeroStateEventWrapper takes its Id from a zero-state value. EventWrapper derives its Id and its
 * title, team, location, score and attendee values from the wrapped Event each time they are read.
 * Its attendee list stays empty until Initialize runs, which condenses the user's own personas
 * into at most four entries plus an overflow entry, each an AttendeeWrapper. The constructor's tap
 * actions receive the wrapped Event.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Models;

namespace LanvaNix.Features
{
    public class DayWrapper
    {
        public virtual long Id { get; }
    }

    public class ZeroStateEventWrapper : DayWrapper
    {
        /// <summary>
        /// The zero-state enum value is cast to int and widened to long, and a missing State falls
        /// back to the NoEvents value.
        /// </summary>
        public override long Id => (int)(State?.State ?? Features.Schedules.ScheduleZeroState.NoEvents);

        public Features.Schedules.ZeroStateSchedule State { get; set; }
    }

    public class EventWrapper : DayWrapper
    {
        protected Action<Event> onRsvpTappedAction;
        protected Action<Event> onEventTappedAction;

        /// <summary>
        /// Derived from the event's Id through ToLongHash, and a missing Event yields 0.
        /// </summary>
        public override long Id => Event?.Id.ToLongHash() ?? 0;

        public long Index { get; set; }
        public DateTime LastUpdate { get; set; }
        public Event Event { get; set; }
        public string EventTime { get; set; }
        public DateTime StartDateTimeInTimeZone { get; set; }

        public string Title => Event?.EventTitle() ?? string.Empty;
        public string TeamName => Event?.EventTeamName() ?? string.Empty;
        public string TeamInitials => Event?.EventTeamName()?.GetInitials() ?? string.Empty;
        public string TeamImageUrl => Event?.EventTeam()?.GetTeamImage();

        public bool HasLocation => !string.IsNullOrWhiteSpace(Event?.LocationName);
        public string LocationName => GetLocataionName();
        public bool IsAffiliated => Event?.IsAffiliated ?? false;

        public string AffiliatedGameOrgName => Event?.ScheduledBy?.OrgName;
        public string AffiliatedGAmeOrgImageUrl => Event?.ScheduledBy?.OrgLogoUrl;

        public EventWrapper(Event eventItem, Action<Event> onRsvpTappedAction, Action<Event> onEventTappedAction)
        {
            this.onRsvpTappedAction = onRsvpTappedAction;
            this.onEventTappedAction = onEventTappedAction;
            this.Event = eventItem;
            // Attendees holds this empty list until Initialize replaces it.
            Attendees = new List<AttendeeWrapper>();
        }

        public virtual EventWrapper Initialize()
        {
            // Keeps the user's own non-null attendee records and sorts them by response order.
            // DistinctBy keeps the first record per PersonaId, so each persona keeps the response
            // that sorts first. A missing Event or attendee list gives an empty list.
            var rsvpAttendees = Event?.EventAttendees?.Where(x => x is not null && x.IsMyPersona)
                                                      .OrderBy(x => x.Response.GetEventResponseOrder())
                                                      .DistinctBy(x => x.PersonaId)
                                                      .ToList() ?? new();

            // At most four attendees are shown; with six distinct personas, four entries are built
            // here and the next step adds one whose Plus is "+2".
            Attendees = rsvpAttendees.Take(4).Select(x => new AttendeeWrapper { EventAttendee = x, Plus = string.Empty }).ToList() ?? new();
            if (rsvpAttendees?.Count > 4)
            {
                // This entry has no attendee, so AttendeeWrapper.Initials returns its "+N" text
                // and Response reports Unknown.
                Attendees.Add(new AttendeeWrapper { EventAttendee = null, Plus = $"+{rsvpAttendees.Count - 4}" });
            }

            return this;
        }

        /// <summary>
        /// Joins name and description with " - " when both have text and otherwise returns
        /// whichever is not blank. When both are blank it returns the description as it is.
        /// </summary>
        protected virtual string GetLocataionName()
        {
            var name = Event?.LocationName ?? string.Empty;
            var description = Event?.LocationDescription ?? string.Empty;
            if (string.IsNullOrWhiteSpace(name))
            {
                return description;
            }

            if (string.IsNullOrWhiteSpace(description))
            {
                return name;
            }

            return name + " - " + description;
        }

        public virtual string LocationAddress => Event?.LocationAddress ?? string.Empty;
        public bool ShowAttendeeSection => Event?.EventAttendees?.Where(x => x.IsMyPersona).Any(x => x.GetEventAttendeeResponse() != EventAttendeeResponse.Unknown) ?? false;

        /// <summary>
        /// Compares the start with midnight of today's local date, so an event earlier today is not
        /// past, and with no Event the lifted comparison is false.
        /// </summary>
        public virtual bool IsPastEvent => Event?.StartDateTime < DateTime.Now.Date;
        public virtual bool ShowAttendeeLink => Event?.EventAttendees?.Any(x => x.IsMyPersona) ?? false;
        public List<AttendeeWrapper> Attendees { get; private set; }
        public virtual bool ShowScore => Event != null && Event.GetEventType() == ExtensionMethods.EventType.Game && (Event.GameDetails?.GameStatus == EventGameStatus.InProgress || Event.GameDetails?.GameStatus == EventGameStatus.Final);

        public virtual void OnEventTapped()
        {
            onEventTappedAction?.Invoke(this.Event);
        }

        public virtual void OnRsvpTapped()
        {
            onRsvpTappedAction?.Invoke(this.Event);
        }
    }

    public class AttendeeWrapper
    {
        public string Plus { get; set; }
        public EventAttendee EventAttendee { get; set; }
        /// <summary>
        /// Entries without an attendee, such as the overflow entry, show their Plus text instead of
        /// initials.
        /// </summary>
        public string Initials => EventAttendee?.Name?.GetInitials() ?? this.Plus;
        public EventAttendeeResponse Response => EventAttendee?.GetEventAttendeeResponse() ?? EventAttendeeResponse.Unknown;
    }
}

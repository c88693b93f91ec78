/*
 * Models the rows of an event detail list, each type paired with a template by
 * EventItemTemplateSelector. The header item derives its visibility flags, status colour and
 * status text on every read from its Event, using the event type to choose between game details
 * and the general event status. The RSVP summary relies on the CommunityToolkit source generator
 * for change-notifying count properties, which is why it is partial.
 */
using System;
using CommunityToolkit.Mvvm.ComponentModel;
using LanvaNix.ExtensionMethods;

namespace LanvaNix.Features
{
    public class LocationViewItem : _Common.Cells.Models.ViewItem
    {
        public string LocationName { get; set; }
        public Microsoft.Maui.Devices.Sensors.Location Location { get; set;}
    }

    public class MapViewItem : LocationViewItem
    {
    }

    public class EventHeaderViewItem : _Common.Cells.Models.ViewItem
    {
        public Services.Models.Event Event { get; set; }
        public string Time { get; set; }
        public string Date { get; set; }

        /// <summary>
        /// When Event is null, the lifted comparison null != Uknown is true, so this returns true.
        /// </summary>
        public bool ShowGameStatusSection => Event?.GetEventType() == ExtensionMethods.EventType.Game || Event?.EventStatus != Services.Models.EventStatus.Uknown;
        /// <summary>
        /// For a scheduled game, this and ShowAffiliated split on IsAffiliated, so at most one is
        /// true. A missing affiliation value counts as not affiliated here.
        /// </summary>
        public bool ShowScheduled => Event?.GetEventType() == ExtensionMethods.EventType.Game && Event?.GameDetails?.GameStatus == EventGameStatus.Scheduled && !(Event?.IsAffiliated ?? false);
        public bool ShowAffiliated => Event?.GetEventType() == ExtensionMethods.EventType.Game && Event?.GameDetails?.GameStatus == EventGameStatus.Scheduled && Event?.IsAffiliated == true;

        /// <summary>
        /// True for a game whose details carry a known status, or for a plain event whose own
        /// status is known.
        /// </summary>
        public bool ShowStatus => 
               (Event?.GameDetails != null && Event.GameDetails.GameStatus != EventGameStatus.Unknown) 
            || (Event?.GetEventType() == ExtensionMethods.EventType.Event && Event?.EventStatus != Services.Models.EventStatus.Uknown);

      

        /// <summary>
        /// Games take their colour from the game status and plain events from the event status. Any
        /// other type, or a null Event or GameDetails, gives null.
        /// </summary>
        public Microsoft.Maui.Graphics.Color StatusColor => 
               (Event?.GetEventType() == ExtensionMethods.EventType.Game) ? Event?.GameDetails?.GameStatus.GetGameStatusColor() 
            : (Event?.GetEventType() == ExtensionMethods.EventType.Event) ? Event?.EventStatus.GetEventStatusColor() : null;

        /// <summary>
        /// Mirrors StatusColor's branching, so the text and its colour always come from the same
        /// status source.
        /// </summary>
        public string GameStatus => Event?.GetEventType() == ExtensionMethods.EventType.Game ? Event?.GameDetails?.GameStatus.EventGameStatusToString()
                        : Event?.GetEventType() == ExtensionMethods.EventType.Event ? Event?.EventStatus.EventStatusToString() : null;

        public string ArriveBy { get; set; }
        public string Title { get; set; }
        public string SubTitle { get; set; }
    }

    public class EventLocationViewItem : LocationViewItem
    {
        public string Title { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string LocationDetails { get; set; }
    }

    public class GameSummaryScoreViewItem : _Common.Cells.Models.ViewItem
    {
        public string LocationName { get; set; }
        public string Team1Name { get; set; }
        public Microsoft.Maui.Graphics.Color Team1Color { get; set; }
        /// <summary>
        /// Recomputed from Team1Name on each read. There is no notification, so a renamed team only
        /// shows its new initials after a rebind.
        /// </summary>
        public string Team1Initials => Team1Name.GetInitials();
        public string Team1ImageUrl { get; set; }
        public string Team2Name { get; set; }
        public Microsoft.Maui.Graphics.Color Team2Color { get; set; }
        public string Team2Initials => Team2Name.GetInitials();
        public string Team2ImageUrl { get; set; }
        public string GameStatus { get; set; }
        public Microsoft.Maui.Graphics.Color StatusColor { get; set; }
        public string Score { get; set; }
    }

    public partial class EventRsvpSummaryViewItem : _Common.Cells.Models.ViewItem
    {
        /// <summary>
        /// Unlike the counts below, Total raises no change notification, so it should be set before
        /// the item is bound.
        /// </summary>
        public int Total { get; set; }
        
        /// <summary>
        /// Generates a public YesCount property that raises PropertyChanged. The same applies to
        /// each field marked below.
        /// </summary>
        [ObservableProperty]
        private int yesCount;
        
        [ObservableProperty]
        private int noCount;
        
        [ObservableProperty]
        private int maybeCount;
        [ObservableProperty]
        private int noResponseCount;

        [ObservableProperty]
        private bool isSendReminderVisible;

        /// <summary>
        /// Callback with five integer arguments, assigned by whoever renders the RSVP circle.
        /// </summary>
        public System.Action<int, int, int, int, int> UpdateRsvpCircleDrawable { get; set; }

        public string SendReminderText { get; set; }
        /// <summary>
        /// Plain property with no change notification, so it takes effect only if assigned before
        /// binding.
        /// </summary>
        public Microsoft.Maui.Controls.Command SendReminderCommand { get; set; }
    }
}

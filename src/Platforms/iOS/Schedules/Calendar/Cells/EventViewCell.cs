/*
 * Renders one schedule event as a rounded card in a collection view, loaded from a nib whose
 * outlets bind to the private properties below. AwakeFromNib runs once per cell instance: it
 * styles the views, builds the embedded horizontal attendee strip with its own data source and
 * size delegate, and attaches tap recognizers. SetUi runs on every bind, including reuse. It
 * stores the EventWrapper that the tap handlers forward to, and rewrites labels and visibility for
 * the title or score, location, RSVP and game status. ReleaseDesignerOutlets disposes and nulls
 * each outlet.
 */
using System;
using Foundation;
using Schedule.iOS.Schedule.Calendar.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Models;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;

[Register("EventViewCell")]
public class EventViewCell : UICollectionViewCell
{
    /// <summary>
    /// Serves as both the nib file name and the reuse identifier that the data sources pass when
    /// registering and dequeuing this cell.
    /// </summary>
    public const string Key = "EventViewCell";
    public static readonly UINib Nib;

    static EventViewCell()
    {
        // Loaded once by the static constructor, before any data source registers it.
        Nib = UINib.FromName(Key, NSBundle.MainBundle);
    }

    /// <summary>
    /// Handle constructor the runtime uses when the cell is created from the nib; setup waits for
    /// AwakeFromNib, when the outlets are connected.
    /// </summary>
    protected EventViewCell(IntPtr handle) : base(handle)
    {
    }

    /// <summary>
    /// Wrapper from the latest SetUi call; it is null until the first bind, which is why the tap
    /// handlers use ?. so that an early tap forwards nothing.
    /// </summary>
    protected EventWrapper item;
    /// <summary>
    /// Created once in AwakeFromNib and reused across binds; SetUi only swaps its items.
    /// </summary>
    protected AttendeeCollectionViewSource attendeeCollectionViewSource;

    public override void AwakeFromNib()
    {
        cardView.ClipsToBounds = true;
        cardView.Layer.CornerRadius = 14;
        cardView.ApplyLightShadow();

        // Half the width gives a circle, using the frame from the nib at wake time; for example, a
        // container 40 points wide gets radius 20.
        teamImageContainer.Layer.CornerRadius = teamImageContainer.Frame.Size.Width / 2;
        teamImageContainer.BackgroundColor = UIColor.Label;

        // The cast expects the nib's layout to be a flow layout. Items scroll sideways with 4
        // points between the 36-point avatars sized by AttendeeCollectionLayoutDelegate.
        var collectionViewLayout = rsvpCollectionView.CollectionViewLayout as UICollectionViewFlowLayout;
        collectionViewLayout.ScrollDirection = UICollectionViewScrollDirection.Horizontal;
        collectionViewLayout.MinimumInteritemSpacing = 4;
        attendeeCollectionViewSource = new AttendeeCollectionViewSource();
        // Registers the avatar nib and makes the source the strip's data source; the delegate set
        // on the next line supplies item sizes.
        attendeeCollectionViewSource.MakeRegistrations(rsvpCollectionView);
        rsvpCollectionView.Delegate = new AttendeeCollectionLayoutDelegate();
        rsvpCollectionView.ShowsHorizontalScrollIndicator = false;
        rsvpCollectionView.ShowsVerticalScrollIndicator = false;

        // Half the height rounds the status badge into a pill shape.
        gameStatusContainer.Layer.CornerRadius = gameStatusContainer.Frame.Size.Height / 2;
        gameStatusContainer.BackgroundColor = UIColor.LightGray.ColorWithAlpha(0.2f);
        attendeeIcon.Image = ScheduleImageUtil.ImageOfIc_rsvp;
        // Set once here; SetUi never changes this text or its color.
        attendeeLabel.Text = "Are you going?";
        attendeeLabel.TextColor = ScheduleImageUtil.SEBlueColor;

        // Fonts
        team1ScoreLabel.Font = team1ScoreLabel.Font.Rounded();
        team2ScoreLabel.Font = team2ScoreLabel.Font.Rounded();

        // Tap handlers
        cardView.UserInteractionEnabled = true;
        // Card taps go to the bound item's OnEventTapped. The two RSVP areas below both call the
        // same attendee handler and differ only in which view gets the feedback effect.
        cardView.AddGestureRecognizer(new UITapGestureRecognizer(OnCardClicked));
        rsvpActionView.UserInteractionEnabled = true;
        rsvpActionView.AddGestureRecognizer(new UITapGestureRecognizer(() => OnAddAttendeesClicked(attendeeLabel)));
        attendeesActionView.UserInteractionEnabled = true;
        attendeesActionView.AddGestureRecognizer(new UITapGestureRecognizer(() => OnAddAttendeesClicked(rsvpCollectionView)));

        // add feedback effect
        cardView.AddCardFeedbackEffectWithBounce(rsvpActionView, attendeesActionView);
    }

    /// <summary>
    /// Plays the feedback effect on the tapped area, then forwards to the bound item; before the
    /// first SetUi call only the effect runs.
    /// </summary>
    protected virtual void OnAddAttendeesClicked(UIView uIView)
    {
        ScheduleUtil.AddFeedbackEffect(uIView);
        item?.OnRsvpTapped();
    }

    protected virtual void OnCardClicked()
    {
        item?.OnEventTapped();
    }

    /// <summary>
    /// Outlets are filled from the nib by name before AwakeFromNib runs, which is why the setup
    /// there can use them directly.
    /// </summary>
    [Outlet]
    private UIImageView attendeeIcon { get; set; }
    [Outlet]
    private UILabel attendeeLabel { get; set; }

    [Outlet]
    private UIView attendeesActionView { get; set; }

    [Outlet]
    private UIView cardView { get; set; }

    [Outlet]
    private UILabel dateTimeLabel { get; set; }

    [Outlet]
    private UILabel eventNameLabel { get; set; }

    [Outlet]
    private UIView gameStatusContainer { get; set; }
    [Outlet]
    private UIImageView gameStatusImage { get; set; }
    [Outlet]
    private UILabel gameStatusLabel { get; set; }

    [Outlet]
    private UIStackView locationContainer { get; set; }

    [Outlet]
    private UILabel locationDetailsLabel { get; set; }

    [Outlet]
    private UIImageView locationImg { get; set; }

    [Outlet]
    private UILabel locationNameLabel { get; set; }

    [Outlet]
    private UIView rsvpActionView { get; set; }

    [Outlet]
    private UICollectionView rsvpCollectionView { get; set; }

    [Outlet]
    private UIStackView rsvpQuestionStack { get; set; }

    [Outlet]
    private UIStackView scoreContainer { get; set; }

    [Outlet]
    private UILabel team1Label { get; set; }

    [Outlet]
    private UILabel team1ScoreLabel { get; set; }

    [Outlet]
    private UILabel team2Label { get; set; }

    [Outlet]
    private UILabel team2ScoreLabel { get; set; }

    [Outlet]
    private UIImageView teamImage { get; set; }

    [Outlet]
    private UIView teamImageContainer { get; set; }
    [Outlet]
    private UILabel teamInitials { get; set; }

    [Outlet]
    private UILabel teamNameLabel { get; set; }

    [Outlet]
    private UIStackView titleContainer { get; set; }

    /// <summary>
    /// Shows the initials label and clears teamImage, so a reused cell does not keep the previous
    /// event's picture.
    /// </summary>
    public virtual void AddImage(string initials, string imageUrl)
    {
        teamInitials.Text = initials;
        teamInitials.Hidden = false;
        teamImage.Image = null;
    }

    /// <summary>
    /// Each view written here must be set on every call, because reused cells keep the values from
    /// their previous event; sections that do not apply are hidden rather than cleared.
    /// </summary>
    public virtual void SetUi(EventWrapper item)
    {
        this.item = item;
        var emptyString = " ";
        var initials = item.TeamInitials;
        var imageUrl = item.TeamImageUrl;
        AddImage(initials, imageUrl);
        dateTimeLabel.Text = item.EventTime;

        var ev = item.Event;

        // Show score or game
        if (item.ShowScore)
        {
            var gameDetails = ev?.GameDetails;

            team1Label.Text = gameDetails?.Team1?.Name ?? string.Empty;
            team1ScoreLabel.Text = gameDetails?.Team1?.Score ?? string.Empty;
            team2Label.Text = gameDetails?.Team2?.Name ?? string.Empty;
            team2ScoreLabel.Text = gameDetails?.Team2?.Score ?? string.Empty;
        }
        else
        {
            eventNameLabel.Text = ev.Title;
            teamNameLabel.Text = ev.EventTeamName();
        }

        // Event game trick
        // never show event team name for games
        if (item.Event.GetEventType() == EventType.Game)
        {
            teamNameLabel.Text = emptyString;
        }

        // Exactly one of the title and score containers is visible, matching the branch taken
        // above; labels in the hidden container keep their stale text.
        titleContainer.Hidden = item.ShowScore;
        scoreContainer.Hidden = !item.ShowScore;

        // Location
        var hasLocationName = !string.IsNullOrWhiteSpace(item.LocationName);
        var hasLocationDetails = !string.IsNullOrWhiteSpace(ev.LocationAddress);
        var hasLocation = hasLocationName || hasLocationDetails;
        locationContainer.Hidden = !hasLocation;
        if (hasLocation)
        {
            locationNameLabel.Text = hasLocationName ? item.LocationName : emptyString;
            locationDetailsLabel.Text = hasLocationDetails ? ev.LocationAddress : emptyString;
        }

        // RSVP
        var hasAttendees = item.ShowAttendeeSection || item.ShowAttendeeLink;
        if (item.IsPastEvent || !hasAttendees)
        {
            // hide
            rsvpQuestionStack.Hidden = true;
            rsvpActionView.Hidden = rsvpQuestionStack.Hidden;
            rsvpCollectionView.Hidden = true;
            attendeesActionView.Hidden = rsvpCollectionView.Hidden;
        }
        else if (item.ShowAttendeeSection)
        {
            rsvpQuestionStack.Hidden = true;
            rsvpActionView.Hidden = rsvpQuestionStack.Hidden;
            rsvpCollectionView.Hidden = false;
            attendeesActionView.Hidden = rsvpCollectionView.Hidden;

            // Load collection view datasource
            attendeeCollectionViewSource.SetItems(item.Attendees);
            // The strip keeps showing its previous rows until ReloadData queries the source again.
            rsvpCollectionView.ReloadData();
        }
        else if (item.ShowAttendeeLink)
        {
            rsvpQuestionStack.Hidden = false;
            rsvpActionView.Hidden = rsvpQuestionStack.Hidden;
            rsvpCollectionView.Hidden = true;
            attendeesActionView.Hidden = rsvpCollectionView.Hidden;
        }

        // Only games show the status badge, and GameDetails must be non-null for them because it
        // is read without a null check. Postponed and Delayed share an icon but have different
        // text.
        if (item.Event.GetEventType() == EventType.Game)
        {
            gameStatusContainer.Hidden = false;
            gameStatusImage.Hidden = false;
            gameStatusLabel.Hidden = false;
            switch (item.Event.GameDetails.GameStatus)
            {
                case EventGameStatus.Final:
                    gameStatusImage.Image = ScheduleImageUtil.ImageOfIc_final;
                    gameStatusLabel.Text = AppResources.Final;
                    break;
                case EventGameStatus.InProgress:
                    gameStatusImage.Image = ScheduleImageUtil.ImageOfIc_in_progress;
                    gameStatusLabel.Text = AppResources.InProgress;
                    break;
                case EventGameStatus.Postponed:
                    gameStatusImage.Image = ScheduleImageUtil.ImageOfIc_postponed;
                    gameStatusLabel.Text = AppResources.Postponed;
                    break;
                case EventGameStatus.Delayed:
                    gameStatusImage.Image = ScheduleImageUtil.ImageOfIc_postponed;
                    gameStatusLabel.Text = AppResources.Delayed;
                    break;
                case EventGameStatus.Canceled:
                    gameStatusImage.Image = ScheduleImageUtil.ImageOfIc_canceled;
                    gameStatusLabel.Text = AppResources.Cancelled;
                    break;
                case EventGameStatus.Scheduled:
                    // Template rendering draws the icon in its tint, here the adaptive label
                    // color, so it follows light and dark appearance.
                    var icConfigured = ScheduleImageUtil.ImageOfIc_game.ImageWithRenderingMode(UIImageRenderingMode.AlwaysTemplate);
                    gameStatusImage.Image = icConfigured;
                    gameStatusImage.TintColor = UIColor.Label;
                    gameStatusLabel.Text = AppResources.Game;
                    break;
            }
        }
        else
        {
            gameStatusContainer.Hidden = true;
            gameStatusImage.Hidden = true;
            gameStatusLabel.Hidden = true;
        }
    }

    /// <summary>
    /// Disposes each outlet and nulls its property; the null checks make a second call a no-op.
    /// </summary>
    private void ReleaseDesignerOutlets()
    {
        if (attendeeIcon != null)
        {
            attendeeIcon.Dispose();
            attendeeIcon = null;
        }

        if (attendeeLabel != null)
        {
            attendeeLabel.Dispose();
            attendeeLabel = null;
        }

        if (cardView != null)
        {
            cardView.Dispose();
            cardView = null;
        }

        if (dateTimeLabel != null)
        {
            dateTimeLabel.Dispose();
            dateTimeLabel = null;
        }

        if (eventNameLabel != null)
        {
            eventNameLabel.Dispose();
            eventNameLabel = null;
        }

        if (gameStatusContainer != null)
        {
            gameStatusContainer.Dispose();
            gameStatusContainer = null;
        }

        if (gameStatusImage != null)
        {
            gameStatusImage.Dispose();
            gameStatusImage = null;
        }

        if (gameStatusLabel != null)
        {
            gameStatusLabel.Dispose();
            gameStatusLabel = null;
        }

        if (locationContainer != null)
        {
            locationContainer.Dispose();
            locationContainer = null;
        }

        if (locationDetailsLabel != null)
        {
            locationDetailsLabel.Dispose();
            locationDetailsLabel = null;
        }

        if (locationImg != null)
        {
            locationImg.Dispose();
            locationImg = null;
        }

        if (locationNameLabel != null)
        {
            locationNameLabel.Dispose();
            locationNameLabel = null;
        }

        if (rsvpCollectionView != null)
        {
            rsvpCollectionView.Dispose();
            rsvpCollectionView = null;
        }

        if (rsvpQuestionStack != null)
        {
            rsvpQuestionStack.Dispose();
            rsvpQuestionStack = null;
        }

        if (scoreContainer != null)
        {
            scoreContainer.Dispose();
            scoreContainer = null;
        }

        if (team1Label != null)
        {
            team1Label.Dispose();
            team1Label = null;
        }

        if (team1ScoreLabel != null)
        {
            team1ScoreLabel.Dispose();
            team1ScoreLabel = null;
        }

        if (team2Label != null)
        {
            team2Label.Dispose();
            team2Label = null;
        }

        if (team2ScoreLabel != null)
        {
            team2ScoreLabel.Dispose();
            team2ScoreLabel = null;
        }

        if (teamImage != null)
        {
            teamImage.Dispose();
            teamImage = null;
        }

        if (teamImageContainer != null)
        {
            teamImageContainer.Dispose();
            teamImageContainer = null;
        }

        if (teamInitials != null)
        {
            teamInitials.Dispose();
            teamInitials = null;
        }

        if (teamNameLabel != null)
        {
            teamNameLabel.Dispose();
            teamNameLabel = null;
        }

        if (titleContainer != null)
        {
            titleContainer.Dispose();
            titleContainer = null;
        }

        if (rsvpActionView != null)
        {
            rsvpActionView.Dispose();
            rsvpActionView = null;
        }

        if (attendeesActionView != null)
        {
            attendeesActionView.Dispose();
            attendeesActionView = null;
        }
    }
}

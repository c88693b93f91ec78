/*
 * One attendee in an event card's RSVP strip: a round avatar with the attendee's initials (or the
 * "+N" of the rest) and a badge for their answer.
 */
using System;
using Foundation;
using LanvaNix.Features;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;
using Schedule.iOS.Schedule.Calendar.Utils;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Cells;

/// <summary>
/// Exposes the class to Objective-C under this name, which matches Key and the nib file name used
/// for registration and dequeueing.
/// </summary>
[Register("AttendeeAvatarViewCell")]
public class AttendeeAvatarViewCell : UICollectionViewCell
{
    public static readonly NSString Key = new NSString("AttendeeAvatarViewCell");
    public static readonly UINib Nib;

    /// <summary>
    /// The nib is loaded once per type, from the main bundle, and shared by every cell.
    /// </summary>
    static AttendeeAvatarViewCell()
    {
        Nib = UINib.FromName(nameof(AttendeeAvatarViewCell), NSBundle.MainBundle);
    }

    /// <summary>
    /// The runtime calls this when it creates a cell from the nib; outlets are usable only from
    /// AwakeFromNib on.
    /// </summary>
    protected AttendeeAvatarViewCell(IntPtr handle) : base(handle)
    {
    }

    protected AttendeeWrapper item;

    [Outlet]
    private UIView avatarContainer { get; set; }

    [Outlet]
    private UILabel initialsLabel { get; set; }

    [Outlet]
    private UIImageView responseImage { get; set; }

    public override void AwakeFromNib()
    {
        base.AwakeFromNib();
        avatarContainer.ClipsToBounds = true;
        // A radius of 18 makes the container a circle only when it is 36 points square.
        avatarContainer.Layer.CornerRadius = 18;
        avatarContainer.BackgroundColor = UIColor.LightGray.ColorWithAlpha(0.3f);
        initialsLabel.Font = initialsLabel.Font.Rounded();
        initialsLabel.TextAlignment = UITextAlignment.Center;
        initialsLabel.TextColor = UIColor.Label;
    }

    /// <summary>
    /// Runs on every reuse and reassigns the label and badge, so nothing from a previous attendee
    /// survives. A null item clears the initials and hides the badge.
    /// </summary>
    public virtual void SetUi(AttendeeWrapper newItem)
    {
        item = newItem;
        initialsLabel.Text = item?.Initials;

        switch (item?.Response)
        {
            case EventAttendeeResponse.Yes:
                responseImage.Image = ScheduleImageUtil.ImageOfIcYesStatusFilled;
                break;
            case EventAttendeeResponse.No:
                responseImage.Image = ScheduleImageUtil.ImageOfIcNoStatusFilled;
                break;
            case EventAttendeeResponse.Maybe:
                responseImage.Image = ScheduleImageUtil.ImageOfIcMaybeStatusFilled;
                break;
            default:
                responseImage.Image = null;
                break;
        }

        // The badge is hidden whenever no image was chosen, which also covers any response other
        // than Yes, No or Maybe.
        responseImage.Hidden = responseImage.Image == null;
    }
}

/*
 * On iOS, attaches a tap recognizer to the effect's native view and calls
 * ScheduleUtil.AddFeedbackEffect on each tap; detaching removes the recognizer.
 */
using Microsoft.Maui.Controls.Platform;
using LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;
using UIKit;

namespace LanvaNix._Common
{
    public class FeedbackPlatformEffect : PlatformEffect
	{
        protected UITapGestureRecognizer tapGestureRecognizer;
        /// <summary>
        /// Null when the native control is not a UIView, in which case attaching does nothing.
        /// </summary>
        protected new UIView Control => base.Control as UIView;

        protected override void OnAttached()
        {
            if(Control == null)
            {
                return;
            }

            tapGestureRecognizer = new UITapGestureRecognizer(Tapped);
            // UIKit views such as labels and image views ignore touches unless this is enabled.
            Control.UserInteractionEnabled = true;
            Control.AddGestureRecognizer(tapGestureRecognizer);
        }

        protected override void OnDetached()
        {
            if(Control == null || tapGestureRecognizer == null)
            {
                return;
            }

            Control.RemoveGestureRecognizer(tapGestureRecognizer);
        }

        protected virtual void Tapped()
        {
            ScheduleUtil.AddFeedbackEffect(Control);
        }
    }
}

/*
 * Touch feedback for the calendar's views: a short fade for a tap, and a shrink-and-spring-back
 * bounce whose length follows the given speed.
 */
using CoreGraphics;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;

public static class ScheduleUtil
{
    /// <summary>
    /// The pressed state is half opacity for the tap fade and 95% scale for the bounce.
    /// </summary>
    const float PressedAlpha = 0.5f;
    const float PressedScale = 0.95f;

    public static void AddFeedbackEffect(UIView view)
    {
        if (view == null)
        {
            return;
        }

        // Drops to half opacity at once and animates back to full over 0.2 seconds.
        view.Alpha = PressedAlpha;
        UIView.Animate(0.2, () => view.Alpha = 1);
    }

    public static void AddBouncingEffects(UIView view, BounceSpeed speed)
    {
        if (view == null)
        {
            return;
        }

        // The first half of the duration shrinks the view. The second half springs it back with
        // damping 0.4 and initial velocity 6 while still accepting touches. Fast gives 0.1 seconds
        // for each half.
        var duration = GetDuration(speed);
        UIView.Animate(duration / 2,
            () => view.Transform = CGAffineTransform.MakeScale(PressedScale, PressedScale),
            () => UIView.AnimateNotify(duration / 2, 0, 0.4f, 6, UIViewAnimationOptions.AllowUserInteraction,
                () => view.Transform = CGAffineTransform.MakeIdentity(), null));
    }

    static double GetDuration(BounceSpeed speed)
    {
        // Any speed other than Fast or Slow falls back to 0.4 seconds.
        switch (speed)
        {
            case BounceSpeed.Fast:
                return 0.2;
            case BounceSpeed.Slow:
                return 0.6;
            default:
                return 0.4;
        }
    }
}

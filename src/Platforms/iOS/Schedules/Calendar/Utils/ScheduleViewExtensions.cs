/*
 * Looks shared by the calendar's cells: a light card shadow, a press-and-bounce effect for a whole
 * card, and the rounded design of a font.
 */
using CoreGraphics;
using UIKit;

namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;

public static class ScheduleViewExtensions
{
    public static void ApplyLightShadow(this UIView view)
    {
        view.Layer.ShadowColor = UIColor.Black.CGColor;
        view.Layer.ShadowOffset = new CGSize(0, 2);
        view.Layer.ShadowOpacity = 0.1f;
        view.Layer.ShadowRadius = 6;
    }

    // A touch detector behind the card's content shrinks the card while pressed and bounces it back on release.
    // The action views have their own taps, so they stay in front of the detector and don't bounce the card.
    public static void AddCardFeedbackEffectWithBounce(this UIView cardView, params UIView[] actionViews)
    {
        var touchDetector = new CustomTouchDetectorView
        {
            Frame = cardView.Bounds,
            BackgroundColor = UIColor.Clear,
        };
        touchDetector.TouchPressed += (sender, e) =>
            UIView.Animate(0.1, () => cardView.Transform = CGAffineTransform.MakeScale(0.97f, 0.97f));
        touchDetector.TouchReleased += (sender, e) =>
            ScheduleUtil.AddBouncingEffects(cardView, BounceSpeed.Fast);
        cardView.InsertSubview(touchDetector, 0);

        foreach (var actionView in actionViews)
        {
            if (actionView?.Superview == cardView)
            {
                cardView.BringSubviewToFront(actionView);
            }
        }
    }

    public static UIFont Rounded(this UIFont font)
    {
        if (font == null)
        {
            return null;
        }

        var descriptor = font.FontDescriptor.CreateWithDesign(UIFontDescriptorSystemDesign.Rounded);
        return descriptor == null ? font : UIFont.FromDescriptor(descriptor, font.PointSize);
    }
}

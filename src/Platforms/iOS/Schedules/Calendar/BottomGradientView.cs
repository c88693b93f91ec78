/*
 * Fills the view with a top-to-bottom gradient from StartColor to EndColor. Each redraw removes
 * the previous gradient layer and adds a new one sized to the drawn rect, so a color change shows
 * up on the next Draw.
 */
using UIKit;
using CoreAnimation;
using CoreGraphics;
namespace LanvaNix.Platforms.iOS.Schedules.Calendar
{
    public class BottomGradientView : UIView
    {
        /// <summary>
        /// This is kept only so the next Draw can remove it. Without that removal, a new layer
        /// would stack up on every redraw.
        /// </summary>
        CAGradientLayer gradientLayer;

        public UIColor StartColor { get; set; } = UIColor.White;
        public UIColor EndColor { get; set; } = UIColor.Black;

        public override void Draw(CoreGraphics.CGRect rect)
        {
            base.Draw(rect);
            //remove old layer
            gradientLayer?.RemoveFromSuperLayer();

            //add new layer
            gradientLayer = new CAGradientLayer()
            {
                StartPoint = new CGPoint(.5, 0),
                EndPoint = new CGPoint(.5, 1.0),
                Frame = rect,

                Colors = new CGColor[]
                {
                    StartColor.CGColor,
                    EndColor.CGColor
                }
            };
            Layer.AddSublayer(gradientLayer);
        }
    }
}

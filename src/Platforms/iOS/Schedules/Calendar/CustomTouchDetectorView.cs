/*
 * Turns UIKit touch callbacks into two .NET events. Began raises TouchPressed, and ended or
 * cancelled raises TouchReleased. Each override calls the base handler first, then raises its
 * event once per callback rather than once per touch, and only if the set holds a UITouch. A
 * second finger landing later therefore raises another TouchPressed.
 */
using System;
using UIKit;
using CoreAnimation;
using Foundation;
using CoreGraphics;
namespace LanvaNix.Platforms.iOS.Schedules.Calendar
{
    public class CustomTouchDetectorView : UIView
    {
        public event EventHandler TouchPressed;
        /// <summary>
        /// Cancelled and ended touches both raise this event, so subscribers can't tell a finished
        /// touch from an interrupted one.
        /// </summary>
        public event EventHandler TouchReleased;
        public override void TouchesBegan(NSSet touches, UIEvent evt)
        {
            base.TouchesBegan(touches, evt);

            if (touches.AnyObject is UITouch touch)
            {
                // Handle touch on the subview when taken
                OnTouchPress();
            }
        }

        public override void TouchesCancelled(NSSet touches, UIEvent evt)
        {
            base.TouchesCancelled(touches, evt);

            if (touches.AnyObject is UITouch touch)
            {
                // Handle touch on the subview when takenAway
                OnTouchRelease();
            }
        }

        public override void TouchesEnded(NSSet touches, UIEvent evt)
        {
            base.TouchesEnded(touches, evt);

            if (touches.AnyObject is UITouch touch)
            {
                // Handle touch on the subview when takenAway
                OnTouchRelease();
            }
        }
        /// <summary>
        /// Subclasses that override this must call the base method, or TouchPressed subscribers are
        /// never notified.
        /// </summary>
        protected virtual void OnTouchPress()
        {
            TouchPressed?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnTouchRelease()
        {
            TouchReleased?.Invoke(this, EventArgs.Empty);
        }
    }
}

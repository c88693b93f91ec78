/*
 * Static iOS UI helpers. They load views from nibs in the main bundle, pin a view to fill a
 * container with Auto Layout, show a one-button alert on the topmost presented controller, and
 * compute a frame inside the key window's safe area. Every nib loader takes the first top-level
 * object of the nib as the view. The two CreateFromNib overloads throw EmptyXibException when the
 * nib yields no objects.
 */
using UIKit;
using ObjCRuntime;
using System;
using CoreGraphics;
namespace LanvaNix.Platforms.iOS
{
    public static class UIUtil
    {
        public static T LoadViewFromNib<T>(string nibName) where T : UIView
        {
            var arr = Foundation.NSBundle.MainBundle.LoadNib(nibName, null, null);
            return Runtime.GetNSObject<T>(arr.ValueAt(0));
        }
        public static T CreateFromNib<T>(Foundation.NSObject owner = null) where T : UIView
        {
            Type type = typeof(T);
            // The nib is looked up by the type's simple name, so a view class named MyCell needs a
            // nib named MyCell. The owner receives the File's Owner outlet connections.
            var arr = Foundation.NSBundle.MainBundle.LoadNib(type.Name, owner, null);
            if (arr.Count == 0)
            {
                throw new EmptyXibException();
            }

            var uiView = Runtime.GetNSObject<T>(arr.ValueAt(0));
            return uiView;
        }

        //Overloaded version of create from Nib, since we don't know what type of UIView will the view be at runtime
        public static UIView CreateFromNib(string nibName, Foundation.NSObject owner = null)
        {
            var arr = Foundation.NSBundle.MainBundle.LoadNib(nibName, owner, null);
            if (arr.Count == 0)
            {
                throw new EmptyXibException();
            }

            var uiView = Runtime.GetNSObject<UIView>(arr.ValueAt(0));
            return uiView;
        }

        //Add and Expand view in parent container view
        public static void AddAndExpandInParent(this UIView view, UIView container)
        {
            container.AddSubview(view);
            // This must be off before the anchors below are used, or the autoresizing-mask
            // constraints would conflict with them.
            view.TranslatesAutoresizingMaskIntoConstraints = false;
            view.TopAnchor.ConstraintEqualTo(container.TopAnchor).Active = true;
            view.LeftAnchor.ConstraintEqualTo(container.LeftAnchor).Active = true;
            // Bottom and right are written container-to-view. For equality this gives the same
            // zero inset, so the view fills all four edges.
            container.BottomAnchor.ConstraintEqualTo(view.BottomAnchor).Active = true;
            container.RightAnchor.ConstraintEqualTo(view.RightAnchor).Active = true;

        }

        public static void ShowAlert(string message)
        {
            // create the alert
            UIAlertController okAlertController = UIAlertController.Create("Message", message, UIAlertControllerStyle.Alert);
            // add an action (button)
            okAlertController.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            // show the alert
            UIViewController topController = UIApplication.SharedApplication.KeyWindow.RootViewController;
            // This walks up to the topmost presented controller, because UIKit won't present from
            // a controller that is already presenting another.
            while (topController.PresentedViewController != null)
            {
                topController = topController.PresentedViewController;
            }
            topController.PresentViewController(okAlertController, true, null);

        }

        //CGRect expanded frame
        public static CGRect GetExpandedViewFrame(float toolbarHeightInPt = 44f, float gapInPt = 0)
        {
            nfloat toolbarHeightNfloat = (nfloat)toolbarHeightInPt;
            // With no key window every inset falls back to 0, so the frame covers the whole screen
            // minus the toolbar and the gap.
            nfloat bottomOffset = UIApplication.SharedApplication.KeyWindow?.SafeAreaInsets.Bottom ?? 0;
            nfloat leftOffset = UIApplication.SharedApplication.KeyWindow?.SafeAreaInsets.Left ?? 0;
            nfloat topOffset = UIApplication.SharedApplication.KeyWindow?.SafeAreaInsets.Top ?? 0;
            nfloat rightOffset = UIApplication.SharedApplication.KeyWindow?.SafeAreaInsets.Right ?? 0;
            var screenRect = UIScreen.MainScreen.Bounds;

            nfloat x = leftOffset;
            nfloat y = topOffset;
            nfloat width = screenRect.Width - leftOffset - rightOffset;
            // For example, a 390x844 screen with insets top 47, bottom 34 and sides 0, a 44 pt
            // toolbar and no gap gives x 0, y 47, width 390 and height 844-47-34-44 = 719.
            nfloat height = screenRect.Height - topOffset - bottomOffset - toolbarHeightNfloat - gapInPt;

            return new CGRect(x, y, width, height);
        }

        /// <summary>
        /// This multiplies by the main screen's scale, so 44 pt on a 3x screen gives 132 pixels.
        /// </summary>
        public static nfloat ConvertPointsToPixels(this float points)
        {
            return points * UIScreen.MainScreen.Scale;
        }

        public class EmptyXibException : Exception { }
    }
}

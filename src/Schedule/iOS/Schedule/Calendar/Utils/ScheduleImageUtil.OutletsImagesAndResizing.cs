/*
 * Renders a set of icons into UIImages on first access and caches each one in a static field, then
 * pushes those images into Interface Builder outlet arrays. Each image getter opens a transparent
 * bitmap context at the device's screen scale and runs the matching Draw method into it. It then
 * captures the result and closes the context, and some results are also made resizable with fixed
 * caps. Each outlet setter stores its array and asks every element to run setImage: with its
 * image. ResizingBehaviorApply maps a drawing rectangle into a target rectangle by fit, fill,
 * stretch or center.
 */
using System;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
    public partial class ScheduleImageUtil : NSObject
    {
        [Outlet]
        public NSObject[]? CalendarTargets
        {
            get
            {
                return calendarTargets;
            }
            // The array is stored first, and then each object in it is sent setImage:. The call
            // passes a zero delay, so setImage: is queued on the current run loop and runs on its
            // next pass, not inside this setter.
            set
            {
                calendarTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfCalendar, 0);
            }
        }

        [Outlet]
        public NSObject[]? CalendarOffsetTargets
        {
            get
            {
                return calendarOffsetTargets;
            }
            set
            {
                calendarOffsetTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfCalendarOffset, 0);
            }
        }

        [Outlet]
        public NSObject[]? Ic_rsvpTargets
        {
            get
            {
                return ic_rsvpTargets;
            }
            set
            {
                ic_rsvpTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_rsvp, 0);
            }
        }

        [Outlet]
        public NSObject[]? IcNoStatusFilledTargets
        {
            get
            {
                return icNoStatusFilledTargets;
            }
            set
            {
                icNoStatusFilledTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIcNoStatusFilled, 0);
            }
        }

        [Outlet]
        public NSObject[]? IcMaybeStatusFilledTargets
        {
            get
            {
                return icMaybeStatusFilledTargets;
            }
            set
            {
                icMaybeStatusFilledTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIcMaybeStatusFilled, 0);
            }
        }
        /// <summary>
        /// Renders a 24x24-point icon once: the first call draws and stores it, and every later
        /// call returns the stored image without drawing again. Passing false marks the bitmap as
        /// not opaque, so the icon keeps its transparent areas. Scale 0 makes UIKit use the main
        /// screen's scale, so on a 3x screen the bitmap is 72x72 pixels.
        /// </summary>
        public static UIImage ImageOfIcYesStatusFilled
		{
			get{
				if (imageOfIcYesStatusFilled != null)
                {
                    return imageOfIcYesStatusFilled;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(24, 24), false, 0);
				// The Draw method paints into whatever UIKit context is current, so it must run
				// between Begin and End for its output to land in this bitmap.
				DrawIcYesStatusFilled();
				imageOfIcYesStatusFilled = UIGraphics.GetImageFromCurrentImageContext();
				// Ending the context pops it off UIKit's context stack; without this the bitmap
				// context would stay current for later drawing code.
				UIGraphics.EndImageContext();
                return imageOfIcYesStatusFilled;
			}
		}

        [Outlet]
        public NSObject[]? IcYesStatusFilledTargets
        {
            get
            {
                return icYesStatusFilledTargets;
            }
            set
            {
                icYesStatusFilledTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIcYesStatusFilled, 0);
            }
        }
        public static UIImage ImageOfIc_game
		{
			get{
				if (imageOfIc_game != null)
                {
                    return imageOfIc_game;
				}
				// This icon and the next four are drawn at 12x12 points, half the 24-point size
				// used for ImageOfIcYesStatusFilled.
				UIGraphics.BeginImageContextWithOptions(new CGSize(12, 12), false, 0);
				DrawIc_game();
				imageOfIc_game = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_game;
			}
		}

        [Outlet]
        public NSObject[]? Ic_gameTargets
        {
            get
            {
                return ic_gameTargets;
            }
            // Assigning a new array leaves images already set on objects from an earlier array
            // alone; only the new elements are updated.
            set
            {
                ic_gameTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_game, 0);
            }
        }
        public static UIImage ImageOfIc_canceled
		{
			get{
				if (imageOfIc_canceled != null)
                {
                    return imageOfIc_canceled;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(12, 12), false, 0);
				DrawIc_canceled();
				imageOfIc_canceled = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_canceled;
			}
		}

        [Outlet]
        public NSObject[]? Ic_canceledTargets
        {
            get
            {
                return ic_canceledTargets;
            }
            set
            {
                ic_canceledTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_canceled, 0);
            }
        }
        public static UIImage ImageOfIc_postponed
		{
			get{
				if (imageOfIc_postponed != null)
                {
                    return imageOfIc_postponed;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(12, 12), false, 0);
				DrawIc_postponed();
				imageOfIc_postponed = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_postponed;
			}
		}

        [Outlet]
        public NSObject[]? Ic_postponedTargets
        {
            get
            {
                return ic_postponedTargets;
            }
            set
            {
                ic_postponedTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_postponed, 0);
            }
        }
        public static UIImage ImageOfIc_in_progress
		{
			get{
				if (imageOfIc_in_progress != null)
                {
                    return imageOfIc_in_progress;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(12, 12), false, 0);
				DrawIc_in_progress();
				imageOfIc_in_progress = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_in_progress;
			}
		}

        [Outlet]
        public NSObject[]? Ic_in_progressTargets
        {
            get
            {
                return ic_in_progressTargets;
            }
            set
            {
                ic_in_progressTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_in_progress, 0);
            }
        }
        public static UIImage ImageOfIc_final
		{
			get{
				if (imageOfIc_final != null)
                {
                    return imageOfIc_final;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(12, 12), false, 0);
				DrawIc_final();
				imageOfIc_final = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_final;
			}
		}

        [Outlet]
        public NSObject[]? Ic_finalTargets
        {
            get
            {
                return ic_finalTargets;
            }
            set
            {
                ic_finalTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_final, 0);
            }
        }
        public static UIImage ImageOfIc_back
		{
			get{
				if (imageOfIc_back != null)
                {
                    return imageOfIc_back;
				}
				// The canvas size here sets the bounds that DrawIc_back paints into, so anything
				// drawn outside 32x32 points is clipped.
				UIGraphics.BeginImageContextWithOptions(new CGSize(32, 32), false, 0);
				DrawIc_back();
				imageOfIc_back = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();
                return imageOfIc_back;
			}
		}

        [Outlet]
        public NSObject[]? Ic_backTargets
        {
            get
            {
                return ic_backTargets;
            }
            set
            {
                ic_backTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfIc_back, 0);
            }
        }
        public static UIImage ImageOfTime_out
		{
			get{
				if (imageOfTime_out != null)
                {
                    return imageOfTime_out;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(130, 130), false, 0);
				DrawTime_out();
				// The 130x130 rendering is made resizable with 10-point caps on every edge. When a
				// view grows, only the middle 110x110 region stretches and the corners keep their
				// shape, and stretch mode scales that middle instead of tiling it.
				imageOfTime_out = UIGraphics.GetImageFromCurrentImageContext().CreateResizableImage(new UIEdgeInsets(10, 10, 10, 10), UIImageResizingMode.Stretch);
				UIGraphics.EndImageContext();
                return imageOfTime_out;
			}
		}

        [Outlet]
        public NSObject[]? Time_outTargets
        {
            get
            {
                return time_outTargets;
            }
            set
            {
                time_outTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfTime_out, 0);
            }
        }
        /// <summary>
        /// Uses the same 130x130 canvas and 10-point caps as ImageOfTime_out; only the Draw method
        /// differs, so both stretch the same way in layout.
        /// </summary>
        public static UIImage ImageOfCalendar_vacation
		{
			get{
				if (imageOfCalendar_vacation != null)
                {
                    return imageOfCalendar_vacation;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(130, 130), false, 0);
				DrawCalendar_vacation();
				imageOfCalendar_vacation = UIGraphics.GetImageFromCurrentImageContext().CreateResizableImage(new UIEdgeInsets(10, 10, 10, 10), UIImageResizingMode.Stretch);
				UIGraphics.EndImageContext();
                return imageOfCalendar_vacation;
			}
		}

        [Outlet]
        public NSObject[]? Calendar_vacationTargets
        {
            get
            {
                return calendar_vacationTargets;
            }
            set
            {
                calendar_vacationTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfCalendar_vacation, 0);
            }
        }
        public static UIImage ImageOfFalt_ball
		{
			get{
				if (imageOfFalt_ball != null)
                {
                    return imageOfFalt_ball;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(130, 130), false, 0);
				DrawFalt_ball();
				imageOfFalt_ball = UIGraphics.GetImageFromCurrentImageContext().CreateResizableImage(new UIEdgeInsets(10, 10, 10, 10), UIImageResizingMode.Stretch);
				UIGraphics.EndImageContext();
                return imageOfFalt_ball;
			}
		}

        [Outlet]
        public NSObject[]? Falt_ballTargets
        {
            get
            {
                return falt_ballTargets;
            }
            set
            {
                falt_ballTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfFalt_ball, 0);
            }
        }
        public static UIImage ImageOfFilter_On_Light
		{
			get{
				if (imageOfFilter_On_Light != null)
                {
                    return imageOfFilter_On_Light;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(40, 41), false, 0);
				DrawFilter_On_Light();
				// UIEdgeInsets takes top, left, bottom, right, so this keeps 2-point caps on three
				// sides but only a 1-point cap on the right. ImageOfFilter_Off_Light uses uniform
				// 3-point caps instead.
				imageOfFilter_On_Light = UIGraphics.GetImageFromCurrentImageContext().CreateResizableImage(new UIEdgeInsets(2, 2, 2, 1), UIImageResizingMode.Stretch);
				UIGraphics.EndImageContext();
                return imageOfFilter_On_Light;
			}
		}

        [Outlet]
        public NSObject[]? Filter_On_LightTargets
        {
            get
            {
                return filter_On_LightTargets;
            }
            set
            {
                filter_On_LightTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfFilter_On_Light, 0);
            }
        }
        public static UIImage ImageOfFilter_Off_Light
		{
			get{
				if (imageOfFilter_Off_Light != null)
                {
                    return imageOfFilter_Off_Light;
				}
				UIGraphics.BeginImageContextWithOptions(new CGSize(40, 41), false, 0);
				DrawFilter_Off_Light();
				imageOfFilter_Off_Light = UIGraphics.GetImageFromCurrentImageContext().CreateResizableImage(new UIEdgeInsets(3, 3, 3, 3), UIImageResizingMode.Stretch);
				UIGraphics.EndImageContext();
                return imageOfFilter_Off_Light;
			}
		}

        [Outlet]
        public NSObject[]? Filter_Off_LightTargets
        {
            get
            {
                return filter_Off_LightTargets;
            }
            set
            {
                filter_Off_LightTargets = value;
                foreach (var target in value)
                    target.PerformSelector(new Selector("setImage:"), ImageOfFilter_Off_Light, 0);
            }
        }
        /// <summary>
        /// Selects how ResizingBehaviorApply scales a source rectangle into a target. Stretch is
        /// handled by the switch's default branch, which keeps the two axis scales independent.
        /// </summary>
        public enum ResizingBehavior
        {
            AspectFit, //!< The content is proportionally resized to fit into the target rectangle.
            AspectFill, //!< The content is proportionally resized to completely fill the target rectangle.
            Stretch, //!< The content is stretched to match the entire target rectangle.
            Center, //!< The content is centered in the target rectangle, but it is NOT resized.
        }

        /// <summary>
        /// Returns where content drawn in rect should sit inside target. It computes a scale factor
        /// per axis as target size over rect size, collapses them to one factor for fit or fill,
        /// scales a standardized copy of rect, and centers it in target. For example, rect 24x24
        /// and target (0,0,100,50) give scales of about 4.17 and 2.08. AspectFit picks 2.08 and
        /// yields a 50x50 rect at (25,0), while AspectFill picks 4.17 and yields 100x100 at
        /// (0,-25), overflowing the target vertically.
        /// </summary>
        public static CGRect ResizingBehaviorApply(ResizingBehavior behavior, CGRect rect, CGRect target)
        {
            // A target identical to rect, or an all-zero target, returns rect untouched, so the
            // content keeps its own bounds.
            if (rect == target || target == new CGRect(0, 0, 0, 0))
            {
                return rect;
            }
            var scales = new CGSize(0, 0);
            // Abs keeps the factors positive when either rectangle has a negative width or height,
            // as an unstandardized CGRect may.
            scales.Width = NMath.Abs(target.Width / rect.Width);
            scales.Height = NMath.Abs(target.Height / rect.Height);
            switch (behavior)
            {
                case ResizingBehavior.AspectFit:
                    {
                        scales.Width = NMath.Min(scales.Width, scales.Height);
                        scales.Height = scales.Width;
                    }
                    break;
                case ResizingBehavior.AspectFill:
                    {
                        scales.Width = NMath.Max(scales.Width, scales.Height);
                        scales.Height = scales.Width;
                    }
                    break;
                // Center forces a scale of 1, so a 24x24 rect in target (0,0,100,50) stays 24x24
                // and lands at (38,13).
                case ResizingBehavior.Center:
                    {
                        scales.Width = 1;
                        scales.Height = 1;
                    }
                    break;
                // Stretch falls through here with the raw per-axis factors, so the result fills
                // the target exactly: 24x24 into (0,0,100,50) becomes 100x50 at the target origin.
                default:
                    break;
            }
            // Standardize gives a non-negative width and height before scaling, so the centering
            // below works from the rectangle's positive size.
            var result = rect.Standardize();
            result.Width *= scales.Width;
            result.Height *= scales.Height;
            // Centering uses half the leftover space on each axis. When the scaled size exceeds
            // the target, as with AspectFill, the leftover is negative and the origin moves before
            // the target's origin.
            result.X = target.X + (target.Width - result.Width) / 2;
            result.Y = target.Y + (target.Height - result.Height) / 2;
            return result;
        }

    }
}

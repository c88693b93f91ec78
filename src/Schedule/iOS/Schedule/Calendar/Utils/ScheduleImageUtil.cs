/*
 * Draws calendar-style icons as filled vector paths into whatever UIKit graphics context is
 * current, and publishes a shared blue colour as static properties. Each drawing method saves the
 * context state, maps the icon's fixed design box onto the frame that ResizingBehaviorApply
 * returns for the caller's target, fills black paths in design coordinates, and then restores the
 * state. The parameterless overloads only forward a default frame the size of the design box. The
 * colours are set once in the static constructor. Each icon also has a static UIImage and
 * NSObject[] field pair that every caller shares.
 */
using ObjCRuntime;
using Foundation;
using UIKit;
using CoreGraphics;


namespace Schedule.iOS.Schedule.Calendar.Utils
{
	/// <summary> 
	/// Image Processing Class.
	/// </summary>
	[Register ("ScheduleImageUtil")]
	public partial class ScheduleImageUtil : NSObject
	{

		//// Initialize

		static ScheduleImageUtil ()
		{
			// A static constructor runs once, before any static member is first used, so both
			// colours exist before any caller reads them. The components are fractions of 255, so
			// 0.071, 0.447 and 0.686 come to about 18, 114 and 175 out of 255. An alpha of 1.000
			// makes the colour fully opaque.
			SEBlueColor = UIColor.FromRGBA (0.071f, 0.447f, 0.686f, 1.000f);
			// This takes exactly the same RGBA components as SEBlueColor, so the two properties
			// currently hold equal colours, though they are separate UIColor objects.
			SEBlueColor2 = UIColor.FromRGBA (0.071f, 0.447f, 0.686f, 1.000f);
		}

		/// <summary>
		/// The private setter means only this class can replace the colour. Callers get the shared
		/// instance on every read.
		/// </summary>
		public static UIColor SEBlueColor { get; private set; }
		public static UIColor SEBlueColor2 { get; private set; }

		//// Cache

		static UIImage imageOfCalendar;
		/// <summary>
		/// Each icon gets a pair of static fields: an image slot and an object array. Being static,
		/// they are shared by every caller in the process and are not tied to any instance.
		/// </summary>
		static NSObject[] calendarTargets;
		
		static UIImage imageOfCalendarOffset;
		static NSObject[] calendarOffsetTargets;
		
		static UIImage imageOfIc_rsvp;
		static NSObject[] ic_rsvpTargets;
		
		static UIImage imageOfIcNoStatusFilled;
		static NSObject[] icNoStatusFilledTargets;
		
		static UIImage imageOfIcMaybeStatusFilled;
		static NSObject[] icMaybeStatusFilledTargets;
		
		static UIImage imageOfIcYesStatusFilled;
		static NSObject[] icYesStatusFilledTargets;
		
		static UIImage imageOfIc_game;
		static NSObject[] ic_gameTargets;
		
		static UIImage imageOfIc_canceled;
		static NSObject[] ic_canceledTargets;
		
		static UIImage imageOfIc_postponed;
		static NSObject[] ic_postponedTargets;
		
		static UIImage imageOfIc_in_progress;
		static NSObject[] ic_in_progressTargets;
		
		static UIImage imageOfIc_final;
		static NSObject[] ic_finalTargets;
		
		static UIImage imageOfIc_back;
		static NSObject[] ic_backTargets;
		
		static UIImage imageOfTime_out;
		static NSObject[] time_outTargets;
		
		static UIImage imageOfCalendar_vacation;
		static NSObject[] calendar_vacationTargets;
		
		static UIImage imageOfFalt_ball;
		static NSObject[] falt_ballTargets;
		
		static UIImage imageOfFilter_On_Light;
		static NSObject[] filter_On_LightTargets;
		
		static UIImage imageOfFilter_Off_Light;
		static NSObject[] filter_Off_LightTargets;

		//// Drawing Methods

		public static void DrawCalendar ()
		{
			// The default target is exactly the 40 by 41 design box at the origin, so the computed
			// scale should come out at 1 and the icon draws at its native size.
			DrawCalendar (new CGRect (0, 0, 40, 41), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// A graphics context must already be current, for example inside a view's Draw override or
		/// an image context. The context returned here is used directly with no null check.
		/// </summary>
		public static void DrawCalendar (CGRect targetFrame, ResizingBehavior resizing)
		{
			//// General Declarations
			var context = UIGraphics.GetCurrentContext ();

			//// Resize to Target Frame
			context.SaveState ();
			// Every coordinate below is written in a fixed 40 by 41 design space. The frame
			// returned here is where that box should land inside the caller's target, depending on
			// the chosen resizing behaviour.
			var resizedFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 40, 41), targetFrame);
			// The translation moves the design origin to the corner of the resized frame, so
			// design point (0,0) lands at resizedFrame.X, resizedFrame.Y.
			context.TranslateCTM (resizedFrame.X, resizedFrame.Y);
			// Worked example: a resized frame of (10, 0, 20, 20.5) gives a translation of (10, 0)
			// and a scale of 20/40 = 0.5 by 20.5/41 = 0.5. The design point (38.5, 36.5) then
			// lands at (29.25, 18.25). Scaling after the translation keeps the translation in
			// target units.
			context.ScaleCTM (resizedFrame.Width / 40, resizedFrame.Height / 41);

			//// Group
			{
				//// Shop 
				var shopPath = new UIBezierPath ();
				// The first subpath is the outer silhouette. It is a rounded rectangle from x 1.5
				// to 38.5 and y 3.5 to 36.5, with corners of radius 5.5. It runs visually
				// clockwise: right along the top, down the right side, left along the bottom and
				// up the left side.
				shopPath.MoveTo (new CGPoint (31, 3));
				shopPath.AddCurveToPoint (new CGPoint (31, 3.5f), new CGPoint (31, 3), new CGPoint (31, 3.2f));
				shopPath.AddLineTo (new CGPoint (33, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (38.5f, 9), new CGPoint (36.04f, 3.5f), new CGPoint (38.5f, 5.96f));
				shopPath.AddLineTo (new CGPoint (38.5f, 31));
				shopPath.AddCurveToPoint (new CGPoint (33, 36.5f), new CGPoint (38.5f, 34.04f), new CGPoint (36.04f, 36.5f));
				shopPath.AddLineTo (new CGPoint (7, 36.5f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 31), new CGPoint (3.96f, 36.5f), new CGPoint (1.5f, 34.04f));
				// On the left edge, these segments have control points on the same vertical line,
				// so they stay straight along x = 1.5 while splitting the edge into several
				// pieces.
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 27.56f), new CGPoint (1.5f, 30.31f), new CGPoint (1.5f, 30.31f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 20), new CGPoint (1.5f, 24.12f), new CGPoint (1.5f, 24.12f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 14.56f), new CGPoint (1.5f, 17.17f), new CGPoint (1.5f, 17.17f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 9), new CGPoint (1.5f, 10.19f), new CGPoint (1.5f, 10.19f));
				shopPath.AddCurveToPoint (new CGPoint (7, 3.5f), new CGPoint (1.5f, 5.96f), new CGPoint (3.96f, 3.5f));
				shopPath.AddLineTo (new CGPoint (9, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (9, 3), new CGPoint (9, 3.2f), new CGPoint (9, 3));
				// From here to the close, the outline rises into two rounded tabs that reach y =
				// 0. One spans x 9 to 15 and the other x 25 to 31, and each is centred on a ring
				// slot cut out below.
				shopPath.AddCurveToPoint (new CGPoint (9.81f, 0.95f), new CGPoint (9, 2.21f), new CGPoint (9.31f, 1.49f));
				shopPath.AddCurveToPoint (new CGPoint (12, 0), new CGPoint (10.36f, 0.37f), new CGPoint (11.14f, 0));
				shopPath.AddCurveToPoint (new CGPoint (14.54f, 1.41f), new CGPoint (13.07f, 0), new CGPoint (14.01f, 0.56f));
				shopPath.AddCurveToPoint (new CGPoint (15, 3), new CGPoint (14.83f, 1.87f), new CGPoint (15, 2.42f));
				shopPath.AddCurveToPoint (new CGPoint (15, 3.5f), new CGPoint (15, 3), new CGPoint (15, 3.2f));
				shopPath.AddLineTo (new CGPoint (25, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (25, 3), new CGPoint (25, 3.2f), new CGPoint (25, 3));
				shopPath.AddCurveToPoint (new CGPoint (25.05f, 2.43f), new CGPoint (25, 2.8f), new CGPoint (25.02f, 2.61f));
				shopPath.AddCurveToPoint (new CGPoint (25.15f, 2.06f), new CGPoint (25.08f, 2.3f), new CGPoint (25.11f, 2.18f));
				shopPath.AddCurveToPoint (new CGPoint (25.33f, 1.64f), new CGPoint (25.2f, 1.91f), new CGPoint (25.26f, 1.77f));
				shopPath.AddCurveToPoint (new CGPoint (28, 0), new CGPoint (25.82f, 0.66f), new CGPoint (26.83f, 0));
				shopPath.AddCurveToPoint (new CGPoint (31, 3), new CGPoint (29.66f, 0), new CGPoint (31, 1.34f));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (2.87f, 6.18f));
				shopPath.AddCurveToPoint (new CGPoint (2.85f, 6.2f), new CGPoint (2.85f, 6.2f), new CGPoint (2.85f, 6.2f));
				shopPath.AddLineTo (new CGPoint (2.87f, 6.18f));
				shopPath.ClosePath ();
				// This subpath is a slot 2 units wide, x 27 to 29 and y 2 to 8, inside the right
				// tab. It runs down the left side and up the right, the opposite way to the
				// outline, so the default non-zero fill rule cuts it out as a hole.
				shopPath.MoveTo (new CGPoint (28, 2));
				shopPath.AddCurveToPoint (new CGPoint (27.21f, 2.39f), new CGPoint (27.68f, 2), new CGPoint (27.39f, 2.15f));
				shopPath.AddCurveToPoint (new CGPoint (27.07f, 2.62f), new CGPoint (27.15f, 2.46f), new CGPoint (27.11f, 2.54f));
				shopPath.AddCurveToPoint (new CGPoint (27, 3), new CGPoint (27.03f, 2.74f), new CGPoint (27, 2.87f));
				shopPath.AddLineTo (new CGPoint (27, 7));
				shopPath.AddCurveToPoint (new CGPoint (28, 8), new CGPoint (27, 7.55f), new CGPoint (27.45f, 8));
				shopPath.AddCurveToPoint (new CGPoint (29, 7), new CGPoint (28.55f, 8), new CGPoint (29, 7.55f));
				shopPath.AddLineTo (new CGPoint (29, 3));
				shopPath.AddCurveToPoint (new CGPoint (28.98f, 2.81f), new CGPoint (29, 2.93f), new CGPoint (28.99f, 2.87f));
				shopPath.AddCurveToPoint (new CGPoint (28.95f, 2.67f), new CGPoint (28.97f, 2.76f), new CGPoint (28.96f, 2.72f));
				shopPath.AddCurveToPoint (new CGPoint (28, 2), new CGPoint (28.81f, 2.28f), new CGPoint (28.44f, 2));
				shopPath.ClosePath ();
				// This is the matching slot for the left tab, x 11 to 13 and y 2 to 8. It also
				// winds against the outline, so it becomes a hole.
				shopPath.MoveTo (new CGPoint (12, 2));
				shopPath.AddCurveToPoint (new CGPoint (11, 3), new CGPoint (11.45f, 2), new CGPoint (11, 2.45f));
				shopPath.AddLineTo (new CGPoint (11, 7));
				shopPath.AddCurveToPoint (new CGPoint (12, 8), new CGPoint (11, 7.55f), new CGPoint (11.45f, 8));
				shopPath.AddCurveToPoint (new CGPoint (13, 7), new CGPoint (12.55f, 8), new CGPoint (13, 7.55f));
				shopPath.AddLineTo (new CGPoint (13, 3));
				shopPath.AddCurveToPoint (new CGPoint (12, 2), new CGPoint (13, 2.45f), new CGPoint (12.55f, 2));
				shopPath.ClosePath ();
				// This subpath is the band from y 6 to 12 between the header and the body. It also
				// winds against the outline and is cut out. Its top edge dips into semicircle-like
				// notches, so a solid margin stays around each ring slot.
				shopPath.MoveTo (new CGPoint (33, 6));
				shopPath.AddLineTo (new CGPoint (31, 6));
				shopPath.AddCurveToPoint (new CGPoint (31, 7), new CGPoint (31, 6.57f), new CGPoint (31, 7));
				// Worked notch: the top edge drops from (31,7) through (28,10) to (25,7), roughly
				// a half circle of radius 3 centred at (28,7). This leaves at least 1 unit of fill
				// around the slot, whose bottom is at y 8.
				shopPath.AddCurveToPoint (new CGPoint (28, 10), new CGPoint (31, 8.66f), new CGPoint (29.66f, 10));
				shopPath.AddCurveToPoint (new CGPoint (25, 7), new CGPoint (26.34f, 10), new CGPoint (25, 8.66f));
				shopPath.AddCurveToPoint (new CGPoint (25, 6), new CGPoint (25, 7), new CGPoint (25, 6.57f));
				shopPath.AddLineTo (new CGPoint (15, 6));
				shopPath.AddCurveToPoint (new CGPoint (15, 7), new CGPoint (15, 6.57f), new CGPoint (15, 7));
				shopPath.AddCurveToPoint (new CGPoint (12, 10), new CGPoint (15, 8.66f), new CGPoint (13.66f, 10));
				shopPath.AddCurveToPoint (new CGPoint (9, 7), new CGPoint (10.34f, 10), new CGPoint (9, 8.66f));
				shopPath.AddCurveToPoint (new CGPoint (9, 6), new CGPoint (9, 7), new CGPoint (9, 6.57f));
				shopPath.AddLineTo (new CGPoint (7, 6));
				shopPath.AddCurveToPoint (new CGPoint (4, 9), new CGPoint (5.34f, 6), new CGPoint (4, 7.34f));
				shopPath.AddCurveToPoint (new CGPoint (4, 12), new CGPoint (4, 9), new CGPoint (4, 10.18f));
				shopPath.AddLineTo (new CGPoint (36, 12));
				shopPath.AddCurveToPoint (new CGPoint (36, 9), new CGPoint (36, 10.18f), new CGPoint (36, 9));
				shopPath.AddCurveToPoint (new CGPoint (33, 6), new CGPoint (36, 7.34f), new CGPoint (34.66f, 6));
				shopPath.ClosePath ();
				// This subpath is the body opening, x 4 to 36 and y 14 to 34 with rounded lower
				// corners. It winds against the outline, so only a 2.5-unit frame and the 2-unit
				// bar between y 12 and 14 stay filled.
				shopPath.MoveTo (new CGPoint (36, 14));
				shopPath.AddLineTo (new CGPoint (4, 14));
				shopPath.AddCurveToPoint (new CGPoint (4, 31), new CGPoint (4, 20.49f), new CGPoint (4, 31));
				shopPath.AddCurveToPoint (new CGPoint (7, 34), new CGPoint (4, 32.66f), new CGPoint (5.34f, 34));
				shopPath.AddLineTo (new CGPoint (33, 34));
				shopPath.AddCurveToPoint (new CGPoint (36, 31), new CGPoint (34.66f, 34), new CGPoint (36, 32.66f));
				shopPath.AddCurveToPoint (new CGPoint (36, 14), new CGPoint (36, 31), new CGPoint (36, 20.49f));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (36.54f, 34.54f));
				shopPath.AddLineTo (new CGPoint (36.54f, 34.54f));
				shopPath.AddLineTo (new CGPoint (36.54f, 34.54f));
				shopPath.ClosePath ();
				// The fill colour is part of the context state, so setting it here does not leak
				// to the caller once the state is restored. All the subpaths are filled in one
				// call, which is why their winding decides which ones become holes.
				UIColor.Black.SetFill ();
				shopPath.Fill ();
			}
			// This restore pairs with the earlier save. It undoes the translation, the scale and
			// the fill colour. If it were skipped, each later drawing call in the same context
			// would be scaled and offset again.
			context.RestoreState ();


		}

		public static void DrawCalendarOffset ()
		{
			// This uses the same 40 by 41 default as the plain calendar. At the same target frame,
			// both icons place their shared outline at identical positions.
			DrawCalendarOffset (new CGRect (0, 0, 40, 41), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// A current graphics context is required, as in the plain calendar. This variant draws the
		/// identical calendar shape plus a strip underneath it.
		/// </summary>
		public static void DrawCalendarOffset (CGRect targetFrame, ResizingBehavior resizing)
		{
			//// General Declarations
			var context = UIGraphics.GetCurrentContext ();

			//// Resize to Target Frame
			context.SaveState ();
			var resizedFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 40, 41), targetFrame);
			context.TranslateCTM (resizedFrame.X, resizedFrame.Y);
			// The same 40 by 41 design box is used here. The extra height, compared with the
			// outline's lowest point at 36.5, is what makes room for the strip that reaches y =
			// 40.5.
			context.ScaleCTM (resizedFrame.Width / 40, resizedFrame.Height / 41);


			//// Group
			{
				//// Rectangle
				{
					// The strip below the calendar has a flat top edge at y = 38 from x 7 to 33.
					// It curves down to a flat bottom edge at y = 40.5 that runs from x 14.2 to
					// 25.8.
					var rectanglePath = new UIBezierPath ();
					rectanglePath.MoveTo (new CGPoint (33.01f, 38));
					rectanglePath.AddCurveToPoint (new CGPoint (30.66f, 40.03f), new CGPoint (32.42f, 38.92f), new CGPoint (31.61f, 39.63f));
					rectanglePath.AddCurveToPoint (new CGPoint (25.8f, 40.5f), new CGPoint (29.38f, 40.5f), new CGPoint (28.19f, 40.5f));
					rectanglePath.AddLineTo (new CGPoint (14.2f, 40.5f));
					rectanglePath.AddCurveToPoint (new CGPoint (9.55f, 40.09f), new CGPoint (11.82f, 40.5f), new CGPoint (10.63f, 40.5f));
					rectanglePath.AddLineTo (new CGPoint (9.34f, 40.03f));
					rectanglePath.AddCurveToPoint (new CGPoint (7, 38), new CGPoint (8.4f, 39.63f), new CGPoint (7.58f, 38.92f));
					// Closing the strip returns to (33.01, 38), which gives the flat top edge. The
					// strip stays entirely below y = 38 and the calendar outline stops at 36.5, so
					// the two never overlap and the order in which they are filled does not change
					// the result.
					rectanglePath.AddLineTo (new CGPoint (33.01f, 38));
					rectanglePath.ClosePath ();
					UIColor.Black.SetFill ();
					rectanglePath.Fill ();
				}


				//// Shop 
				var shopPath = new UIBezierPath ();
				// From here, the points match DrawCalendar's path one for one. Any change to the
				// calendar shape has to be made in both methods, or the two icons will stop lining
				// up.
				shopPath.MoveTo (new CGPoint (31, 3));
				shopPath.AddCurveToPoint (new CGPoint (31, 3.5f), new CGPoint (31, 3), new CGPoint (31, 3.2f));
				shopPath.AddLineTo (new CGPoint (33, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (38.5f, 9), new CGPoint (36.04f, 3.5f), new CGPoint (38.5f, 5.96f));
				shopPath.AddLineTo (new CGPoint (38.5f, 31));
				shopPath.AddCurveToPoint (new CGPoint (33, 36.5f), new CGPoint (38.5f, 34.04f), new CGPoint (36.04f, 36.5f));
				shopPath.AddLineTo (new CGPoint (7, 36.5f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 31), new CGPoint (3.96f, 36.5f), new CGPoint (1.5f, 34.04f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 27.56f), new CGPoint (1.5f, 30.31f), new CGPoint (1.5f, 30.31f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 20), new CGPoint (1.5f, 24.12f), new CGPoint (1.5f, 24.12f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 14.56f), new CGPoint (1.5f, 17.17f), new CGPoint (1.5f, 17.17f));
				shopPath.AddCurveToPoint (new CGPoint (1.5f, 9), new CGPoint (1.5f, 10.19f), new CGPoint (1.5f, 10.19f));
				shopPath.AddCurveToPoint (new CGPoint (7, 3.5f), new CGPoint (1.5f, 5.96f), new CGPoint (3.96f, 3.5f));
				shopPath.AddLineTo (new CGPoint (9, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (9, 3), new CGPoint (9, 3.2f), new CGPoint (9, 3));
				shopPath.AddCurveToPoint (new CGPoint (9.81f, 0.95f), new CGPoint (9, 2.21f), new CGPoint (9.31f, 1.49f));
				shopPath.AddCurveToPoint (new CGPoint (12, 0), new CGPoint (10.36f, 0.37f), new CGPoint (11.14f, 0));
				shopPath.AddCurveToPoint (new CGPoint (14.54f, 1.41f), new CGPoint (13.07f, 0), new CGPoint (14.01f, 0.56f));
				shopPath.AddCurveToPoint (new CGPoint (15, 3), new CGPoint (14.83f, 1.87f), new CGPoint (15, 2.42f));
				shopPath.AddCurveToPoint (new CGPoint (15, 3.5f), new CGPoint (15, 3), new CGPoint (15, 3.2f));
				shopPath.AddLineTo (new CGPoint (25, 3.5f));
				shopPath.AddCurveToPoint (new CGPoint (25, 3), new CGPoint (25, 3.2f), new CGPoint (25, 3));
				shopPath.AddCurveToPoint (new CGPoint (25.05f, 2.43f), new CGPoint (25, 2.8f), new CGPoint (25.02f, 2.61f));
				shopPath.AddCurveToPoint (new CGPoint (25.15f, 2.06f), new CGPoint (25.08f, 2.3f), new CGPoint (25.11f, 2.18f));
				shopPath.AddCurveToPoint (new CGPoint (25.33f, 1.64f), new CGPoint (25.2f, 1.91f), new CGPoint (25.26f, 1.77f));
				shopPath.AddCurveToPoint (new CGPoint (28, 0), new CGPoint (25.82f, 0.66f), new CGPoint (26.83f, 0));
				shopPath.AddCurveToPoint (new CGPoint (31, 3), new CGPoint (29.66f, 0), new CGPoint (31, 1.34f));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (2.87f, 6.18f));
				shopPath.AddCurveToPoint (new CGPoint (2.85f, 6.2f), new CGPoint (2.85f, 6.2f), new CGPoint (2.85f, 6.2f));
				shopPath.AddLineTo (new CGPoint (2.87f, 6.18f));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (28, 2));
				shopPath.AddCurveToPoint (new CGPoint (27.21f, 2.39f), new CGPoint (27.68f, 2), new CGPoint (27.39f, 2.15f));
				shopPath.AddCurveToPoint (new CGPoint (27.07f, 2.62f), new CGPoint (27.15f, 2.46f), new CGPoint (27.11f, 2.54f));
				shopPath.AddCurveToPoint (new CGPoint (27, 3), new CGPoint (27.03f, 2.74f), new CGPoint (27, 2.87f));
				shopPath.AddLineTo (new CGPoint (27, 7));
				shopPath.AddCurveToPoint (new CGPoint (28, 8), new CGPoint (27, 7.55f), new CGPoint (27.45f, 8));
				shopPath.AddCurveToPoint (new CGPoint (29, 7), new CGPoint (28.55f, 8), new CGPoint (29, 7.55f));
				shopPath.AddLineTo (new CGPoint (29, 3));
				shopPath.AddCurveToPoint (new CGPoint (28.98f, 2.81f), new CGPoint (29, 2.93f), new CGPoint (28.99f, 2.87f));
				shopPath.AddCurveToPoint (new CGPoint (28.95f, 2.67f), new CGPoint (28.97f, 2.76f), new CGPoint (28.96f, 2.72f));
				shopPath.AddCurveToPoint (new CGPoint (28, 2), new CGPoint (28.81f, 2.28f), new CGPoint (28.44f, 2));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (12, 2));
				shopPath.AddCurveToPoint (new CGPoint (11, 3), new CGPoint (11.45f, 2), new CGPoint (11, 2.45f));
				shopPath.AddLineTo (new CGPoint (11, 7));
				shopPath.AddCurveToPoint (new CGPoint (12, 8), new CGPoint (11, 7.55f), new CGPoint (11.45f, 8));
				shopPath.AddCurveToPoint (new CGPoint (13, 7), new CGPoint (12.55f, 8), new CGPoint (13, 7.55f));
				shopPath.AddLineTo (new CGPoint (13, 3));
				shopPath.AddCurveToPoint (new CGPoint (12, 2), new CGPoint (13, 2.45f), new CGPoint (12.55f, 2));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (33, 6));
				shopPath.AddLineTo (new CGPoint (31, 6));
				shopPath.AddCurveToPoint (new CGPoint (31, 7), new CGPoint (31, 6.57f), new CGPoint (31, 7));
				shopPath.AddCurveToPoint (new CGPoint (28, 10), new CGPoint (31, 8.66f), new CGPoint (29.66f, 10));
				shopPath.AddCurveToPoint (new CGPoint (25, 7), new CGPoint (26.34f, 10), new CGPoint (25, 8.66f));
				shopPath.AddCurveToPoint (new CGPoint (25, 6), new CGPoint (25, 7), new CGPoint (25, 6.57f));
				shopPath.AddLineTo (new CGPoint (15, 6));
				shopPath.AddCurveToPoint (new CGPoint (15, 7), new CGPoint (15, 6.57f), new CGPoint (15, 7));
				shopPath.AddCurveToPoint (new CGPoint (12, 10), new CGPoint (15, 8.66f), new CGPoint (13.66f, 10));
				shopPath.AddCurveToPoint (new CGPoint (9, 7), new CGPoint (10.34f, 10), new CGPoint (9, 8.66f));
				shopPath.AddCurveToPoint (new CGPoint (9, 6), new CGPoint (9, 7), new CGPoint (9, 6.57f));
				shopPath.AddLineTo (new CGPoint (7, 6));
				shopPath.AddCurveToPoint (new CGPoint (4, 9), new CGPoint (5.34f, 6), new CGPoint (4, 7.34f));
				shopPath.AddCurveToPoint (new CGPoint (4, 12), new CGPoint (4, 9), new CGPoint (4, 10.18f));
				shopPath.AddLineTo (new CGPoint (36, 12));
				shopPath.AddCurveToPoint (new CGPoint (36, 9), new CGPoint (36, 10.18f), new CGPoint (36, 9));
				shopPath.AddCurveToPoint (new CGPoint (33, 6), new CGPoint (36, 7.34f), new CGPoint (34.66f, 6));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (36, 14));
				shopPath.AddLineTo (new CGPoint (4, 14));
				shopPath.AddCurveToPoint (new CGPoint (4, 31), new CGPoint (4, 20.49f), new CGPoint (4, 31));
				shopPath.AddCurveToPoint (new CGPoint (7, 34), new CGPoint (4, 32.66f), new CGPoint (5.34f, 34));
				shopPath.AddLineTo (new CGPoint (33, 34));
				shopPath.AddCurveToPoint (new CGPoint (36, 31), new CGPoint (34.66f, 34), new CGPoint (36, 32.66f));
				shopPath.AddCurveToPoint (new CGPoint (36, 14), new CGPoint (36, 31), new CGPoint (36, 20.49f));
				shopPath.ClosePath ();
				shopPath.MoveTo (new CGPoint (36.54f, 34.54f));
				shopPath.AddLineTo (new CGPoint (36.54f, 34.54f));
				shopPath.AddLineTo (new CGPoint (36.54f, 34.54f));
				shopPath.ClosePath ();
				// Both the strip and the calendar are filled in black, so this variant draws as
				// one solid colour.
				UIColor.Black.SetFill ();
				shopPath.Fill ();
			}
			// Restoring the state drops the transform and the fill colour, as in DrawCalendar, so
			// the caller's context is left unchanged.
			context.RestoreState ();


		}

		public static void DrawIc_rsvp ()
		{
			// The rsvp icon uses a smaller 14 by 15 design box. With no arguments, it is drawn at
			// that native size with aspect-fit behaviour into the current context.
			DrawIc_rsvp (new CGRect (0, 0, 14, 15), ResizingBehavior.AspectFit);
		}
	}
}

/*
 * Draws calendar invitation icons with UIKit Bezier paths into whichever CoreGraphics context is
 * current, so every method must run inside a draw pass or an image context. Each method that takes
 * a frame follows the same order: it saves the context state, asks ResizingBehaviorApply to place
 * a fixed design rectangle inside the target frame, then translates and scales the CTM so design
 * coordinates land on that result. It then fills its paths and restores the state. The person icon
 * uses a 14 by 15 design grid. The two badges use 24 by 24: a white disc first, then one coloured
 * path whose inner glyph is cut out so the white shows through. The parameterless overloads only
 * forward a fixed 24 by 24 frame with AspectFit.
 */
using System.CodeDom.Compiler;
using System.Drawing;

using CoreGraphics;
using Foundation;
using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
	/// <summary>
	/// Defines methods to draw image resources in target using platform controls
	/// </summary>
	public partial class ScheduleImageUtil : NSObject
	{
		/// <summary>
		/// Drawing IconRSVP_Composite
		/// </summary>
		public static void DrawIc_rsvp (CGRect targetFrame, ResizingBehavior resizing)
		{
			// UIGraphics.GetCurrentContext returns null when no context is current, as outside a
			// Draw override or an image context, and the SaveState call below would then throw a
			// NullReferenceException.
			var context = UIGraphics.GetCurrentContext ();
			// Pairs with RestoreState at the end, so the translate, the scale and the fill colour
			// set below stay local to this icon and the caller's own drawing is not left scaled.
			context.SaveState ();

			// Resize to target frame
			var resizedFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 14, 15), targetFrame);
			// Translating before scaling keeps the offset in target units. If
			// ResizingBehaviorApply returns (4, 2, 28, 30), the origin moves by (4, 2) and the
			// scale below is (2, 2), so the design point (6, 7.76) is drawn at (16, 17.52).
			context.TranslateCTM (resizedFrame.X, resizedFrame.Y);
			// Each axis is divided by its own design size, 14 and 15, so a frame of a different
			// shape scales the axes by different factors rather than sharing one factor.
			context.ScaleCTM (resizedFrame.Width / 14, resizedFrame.Height / 15);

			// One path holds two closed figures: the shoulders between y 7.76 and 13, and the head
			// between y 0.39 and 6.51. They do not overlap, so a single Fill paints both.
			UIBezierPath path = new UIBezierPath ();
			path.MoveTo (new CGPoint (1.25f, 13));
			path.AddLineTo (new CGPoint (10.76f, 13));
			path.AddCurveToPoint (new CGPoint (11.67f, 12.75f), new CGPoint (11.14f, 13), new CGPoint (11.45f, 12.92f));
			path.AddCurveToPoint (new CGPoint (12, 12.04f), new CGPoint (11.89f, 12.58f), new CGPoint (12, 12.34f));
			path.AddCurveToPoint (new CGPoint (11.58f, 10.62f), new CGPoint (12, 11.59f), new CGPoint (11.86f, 11.11f));
			path.AddCurveToPoint (new CGPoint (10.38f, 9.22f), new CGPoint (11.31f, 10.12f), new CGPoint (10.91f, 9.66f));
			path.AddCurveToPoint (new CGPoint (8.49f, 8.16f), new CGPoint (9.86f, 8.79f), new CGPoint (9.23f, 8.44f));
			path.AddCurveToPoint (new CGPoint (6, 7.76f), new CGPoint (7.75f, 7.89f), new CGPoint (6.92f, 7.76f));
			path.AddCurveToPoint (new CGPoint (3.51f, 8.16f), new CGPoint (5.08f, 7.76f), new CGPoint (4.25f, 7.89f));
			path.AddCurveToPoint (new CGPoint (1.62f, 9.22f), new CGPoint (2.77f, 8.44f), new CGPoint (2.14f, 8.79f));
			path.AddCurveToPoint (new CGPoint (0.42f, 10.62f), new CGPoint (1.09f, 9.66f), new CGPoint (0.69f, 10.12f));
			path.AddCurveToPoint (new CGPoint (0, 12.04f), new CGPoint (0.14f, 11.11f), new CGPoint (0, 11.59f));
			path.AddCurveToPoint (new CGPoint (0.33f, 12.75f), new CGPoint (0, 12.34f), new CGPoint (0.11f, 12.58f));
			path.AddCurveToPoint (new CGPoint (1.25f, 13), new CGPoint (0.55f, 12.92f), new CGPoint (0.86f, 13));
			path.ClosePath ();
			// MoveTo after ClosePath starts the head as a separate figure, so no edge joins it to
			// the shoulders.
			path.MoveTo (new CGPoint (6.01f, 6.51f));
			path.AddCurveToPoint (new CGPoint (7.42f, 6.1f), new CGPoint (6.52f, 6.51f), new CGPoint (6.99f, 6.37f));
			path.AddCurveToPoint (new CGPoint (8.47f, 4.99f), new CGPoint (7.86f, 5.82f), new CGPoint (8.2f, 5.45f));
			path.AddCurveToPoint (new CGPoint (8.86f, 3.4f), new CGPoint (8.73f, 4.52f), new CGPoint (8.86f, 3.99f));
			path.AddCurveToPoint (new CGPoint (8.47f, 1.86f), new CGPoint (8.86f, 2.83f), new CGPoint (8.73f, 2.32f));
			path.AddCurveToPoint (new CGPoint (7.42f, 0.78f), new CGPoint (8.2f, 1.41f), new CGPoint (7.86f, 1.05f));
			path.AddCurveToPoint (new CGPoint (6.01f, 0.39f), new CGPoint (6.99f, 0.52f), new CGPoint (6.52f, 0.39f));
			path.AddCurveToPoint (new CGPoint (4.59f, 0.79f), new CGPoint (5.5f, 0.39f), new CGPoint (5.02f, 0.52f));
			path.AddCurveToPoint (new CGPoint (3.54f, 1.88f), new CGPoint (4.15f, 1.06f), new CGPoint (3.8f, 1.42f));
			path.AddCurveToPoint (new CGPoint (3.15f, 3.42f), new CGPoint (3.28f, 2.34f), new CGPoint (3.15f, 2.85f));
			path.AddCurveToPoint (new CGPoint (3.54f, 4.99f), new CGPoint (3.15f, 4), new CGPoint (3.28f, 4.52f));
			path.AddCurveToPoint (new CGPoint (4.58f, 6.1f), new CGPoint (3.8f, 5.45f), new CGPoint (4.15f, 5.82f));
			path.AddCurveToPoint (new CGPoint (6.01f, 6.51f), new CGPoint (5.02f, 6.37f), new CGPoint (5.49f, 6.51f));
			path.ClosePath ();
			// The colour comes from SEBlueColor rather than a local declaration, so changing that
			// member recolours this icon too.
			SEBlueColor.SetFill ();
			// Fill uses whatever fill colour is set on the context at this moment, which is why
			// SetFill comes first.
			path.Fill ();

			// Undoes the state saved at the start, putting back the caller's CTM and fill colour.
			context.RestoreState ();
		}

		/// <summary>
		/// Drawing IconNoStatus_Filled
		/// </summary>
		public static void DrawIcNoStatusFilled ()
		{
			// Passes a target the same size as the 24 by 24 design grid, at the origin of the
			// current context's coordinates, with AspectFit.
			DrawIcNoStatusFilled (new CGRect (0, 0, 24, 24), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// Drawing IconNoStatus_Filled
		/// </summary>
		/// <param name="targetFrame">Target frame</param>
		/// <param name="resizing">Resizing behavior</param>
		public static void DrawIcNoStatusFilled (CGRect targetFrame, ResizingBehavior resizing)
		{
			// This also needs a current context; without one it is null and SaveState throws.
			var context = UIGraphics.GetCurrentContext ();
			// Saved here and restored at the end, so the scaling and the two fill colours do not
			// reach the caller.
			context.SaveState ();

			// Resize to target frame
			var resizedFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 24, 24), targetFrame);
			// Same mapping as the person icon, on a 24 by 24 grid. A resized frame of (0, 0, 48,
			// 48) gives a scale of (2, 2), so the 24 unit disc covers 48 points.
			context.TranslateCTM (resizedFrame.X, resizedFrame.Y);
			context.ScaleCTM (resizedFrame.Width / 24, resizedFrame.Height / 24);

			// Color Declarations
			UIColor colorWhite = UIColor.FromRGBA (1f, 1f, 1f, 1f);
			// Both colours are built again on every call and exist only inside this method.
			UIColor colorRSVPNO = UIColor.FromRGBA (1, 0.271f, 0.227f, 1);


			// The white disc fills the whole design square. The coloured circle below has a radius
			// of about 9.96 around (12, 11.95), since (21.96 - 2.04) / 2 = 9.96. That leaves a
			// white border about 2 units wide, and white behind the cut-out cross.
			var ovalPath = UIBezierPath.FromOval (new CGRect (0, 0, 24, 24));
			colorWhite.SetFill ();
			ovalPath.Fill ();


			var ovalPath1 = UIBezierPath.FromOval (new CGRect (3.27f, 3.27f, 17.45f, 17.45f));
			colorWhite.SetFill ();
			ovalPath1.Fill ();

			// The first figure is the coloured circle. It is traced from its bottom point through
			// the right, top and left sides and back, which fixes its winding direction for the
			// cross cut out below.
			UIBezierPath path = new UIBezierPath ();
			path.MoveTo (new CGPoint (12, 21.91f));
			path.AddCurveToPoint (new CGPoint (15.84f, 21.13f), new CGPoint (13.36f, 21.91f), new CGPoint (14.64f, 21.65f));
			path.AddCurveToPoint (new CGPoint (19.02f, 18.97f), new CGPoint (17.04f, 20.61f), new CGPoint (18.1f, 19.89f));
			path.AddCurveToPoint (new CGPoint (21.18f, 15.8f), new CGPoint (19.94f, 18.05f), new CGPoint (20.66f, 16.99f));
			path.AddCurveToPoint (new CGPoint (21.96f, 11.95f), new CGPoint (21.7f, 14.59f), new CGPoint (21.96f, 13.31f));
			path.AddCurveToPoint (new CGPoint (21.18f, 8.11f), new CGPoint (21.96f, 10.59f), new CGPoint (21.7f, 9.31f));
			path.AddCurveToPoint (new CGPoint (19.02f, 4.93f), new CGPoint (20.66f, 6.91f), new CGPoint (19.94f, 5.85f));
			path.AddCurveToPoint (new CGPoint (15.84f, 2.77f), new CGPoint (18.1f, 4.01f), new CGPoint (17.04f, 3.29f));
			path.AddCurveToPoint (new CGPoint (11.99f, 1.99f), new CGPoint (14.63f, 2.25f), new CGPoint (13.35f, 1.99f));
			path.AddCurveToPoint (new CGPoint (8.14f, 2.77f), new CGPoint (10.63f, 1.99f), new CGPoint (9.35f, 2.25f));
			path.AddCurveToPoint (new CGPoint (4.97f, 4.93f), new CGPoint (6.94f, 3.29f), new CGPoint (5.89f, 4.01f));
			path.AddCurveToPoint (new CGPoint (2.82f, 8.11f), new CGPoint (4.06f, 5.85f), new CGPoint (3.34f, 6.91f));
			path.AddCurveToPoint (new CGPoint (2.04f, 11.95f), new CGPoint (2.3f, 9.31f), new CGPoint (2.04f, 10.59f));
			path.AddCurveToPoint (new CGPoint (2.82f, 15.8f), new CGPoint (2.04f, 13.31f), new CGPoint (2.3f, 14.59f));
			path.AddCurveToPoint (new CGPoint (4.98f, 18.97f), new CGPoint (3.34f, 16.99f), new CGPoint (4.06f, 18.05f));
			path.AddCurveToPoint (new CGPoint (8.15f, 21.13f), new CGPoint (5.9f, 19.89f), new CGPoint (6.95f, 20.61f));
			path.AddCurveToPoint (new CGPoint (12, 21.91f), new CGPoint (9.36f, 21.65f), new CGPoint (10.64f, 21.91f));
			path.ClosePath ();
			// The cross is a second figure inside the circle, traced from its lower left arm
			// through the left, top, right and bottom. That runs opposite to the circle, so under
			// the default nonzero rule, and under even-odd too, the cross stays unfilled and the
			// white disc shows through it.
			path.MoveTo (new CGPoint (8.72f, 16.05f));
			path.AddCurveToPoint (new CGPoint (8.15f, 15.82f), new CGPoint (8.5f, 16.05f), new CGPoint (8.31f, 15.97f));
			path.AddCurveToPoint (new CGPoint (7.92f, 15.24f), new CGPoint (8, 15.65f), new CGPoint (7.92f, 15.46f));
			path.AddCurveToPoint (new CGPoint (8.15f, 14.67f), new CGPoint (7.92f, 15.02f), new CGPoint (8, 14.83f));
			// The arms meet near (12, 11.96). Each straight pair of lines runs from the rounded
			// arm tip drawn by the short curves to the point where the arm meets the centre.
			path.AddLineTo (new CGPoint (10.87f, 11.96f));
			path.AddLineTo (new CGPoint (8.15f, 9.25f));
			path.AddCurveToPoint (new CGPoint (7.92f, 8.69f), new CGPoint (8, 9.09f), new CGPoint (7.92f, 8.9f));
			path.AddCurveToPoint (new CGPoint (8.15f, 8.12f), new CGPoint (7.92f, 8.46f), new CGPoint (8, 8.27f));
			path.AddCurveToPoint (new CGPoint (8.72f, 7.89f), new CGPoint (8.31f, 7.96f), new CGPoint (8.5f, 7.89f));
			path.AddCurveToPoint (new CGPoint (9.29f, 8.11f), new CGPoint (8.93f, 7.89f), new CGPoint (9.12f, 7.96f));
			path.AddLineTo (new CGPoint (12.01f, 10.83f));
			path.AddLineTo (new CGPoint (14.75f, 8.1f));
			path.AddCurveToPoint (new CGPoint (15.31f, 7.87f), new CGPoint (14.91f, 7.95f), new CGPoint (15.1f, 7.87f));
			path.AddCurveToPoint (new CGPoint (15.88f, 8.1f), new CGPoint (15.53f, 7.87f), new CGPoint (15.72f, 7.95f));
			path.AddCurveToPoint (new CGPoint (16.11f, 8.67f), new CGPoint (16.03f, 8.26f), new CGPoint (16.11f, 8.45f));
			path.AddCurveToPoint (new CGPoint (15.88f, 9.24f), new CGPoint (16.11f, 8.89f), new CGPoint (16.03f, 9.08f));
			path.AddLineTo (new CGPoint (13.15f, 11.96f));
			path.AddLineTo (new CGPoint (15.87f, 14.66f));
			path.AddCurveToPoint (new CGPoint (16.1f, 15.24f), new CGPoint (16.02f, 14.81f), new CGPoint (16.1f, 15));
			path.AddCurveToPoint (new CGPoint (15.87f, 15.82f), new CGPoint (16.1f, 15.46f), new CGPoint (16.02f, 15.65f));
			path.AddCurveToPoint (new CGPoint (15.29f, 16.05f), new CGPoint (15.71f, 15.97f), new CGPoint (15.52f, 16.05f));
			path.AddCurveToPoint (new CGPoint (14.71f, 15.82f), new CGPoint (15.06f, 16.05f), new CGPoint (14.86f, 15.97f));
			path.AddLineTo (new CGPoint (12.01f, 13.1f));
			path.AddLineTo (new CGPoint (9.31f, 15.82f));
			path.AddCurveToPoint (new CGPoint (8.72f, 16.05f), new CGPoint (9.15f, 15.97f), new CGPoint (8.95f, 16.05f));
			path.ClosePath ();
			// The coloured fill must come after the white disc. In the other order the white would
			// cover the circle.
			colorRSVPNO.SetFill ();
			path.Fill ();

			// Balances the SaveState at the start. Without it the 24 unit scale would stay applied
			// to later drawing in the same context.
			context.RestoreState ();
		}

		/// <summary>
		/// Drawing IconMaybeStatus_Filled
		/// </summary>
		public static void DrawIcMaybeStatusFilled ()
		{
			// Same fixed 24 by 24 target at the origin with AspectFit as the declined badge's
			// parameterless form.
			DrawIcMaybeStatusFilled (new CGRect (0, 0, 24, 24), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// Drawing IconMaybeStatus_Filled
		/// </summary>
		/// <param name="targetFrame">Target frame</param>
		/// <param name="resizing">Resizing behavior</param>
		public static void DrawIcMaybeStatusFilled (CGRect targetFrame, ResizingBehavior resizing)
		{
			// Requires a current graphics context like the other drawing methods; a null context
			// makes SaveState throw.
			var context = UIGraphics.GetCurrentContext ();
			// Saves the CTM and fill colour so the changes below are undone at the end.
			context.SaveState ();

			// Resize to target frame
			var resizedFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 24, 24), targetFrame);
			// The same design-to-frame mapping as the declined badge: translate to the resized
			// frame's origin, then scale both axes by the frame's size over 24.
			context.TranslateCTM (resizedFrame.X, resizedFrame.Y);
			context.ScaleCTM (resizedFrame.Width / 24, resizedFrame.Height / 24);

			// Color Declarations
			UIColor colorMaybeOrange = UIColor.FromRGBA (1, 0.624f, 0.039f, 1);
			// White is used for the background disc. The orange is applied only to the combined
			// circle and question-mark path.
			UIColor colorWhite = UIColor.FromRGBA (1f, 1f, 1f, 1f);


			// The full 24 unit white disc gives the border ring and the white seen through the
			// cut-out question mark.
			var ovalPath = UIBezierPath.FromOval (new CGRect (0, 0, 24, 24));
			colorWhite.SetFill ();
			ovalPath.Fill ();


			var ovalPath1 = UIBezierPath.FromOval (new CGRect (3.27f, 3.27f, 17.45f, 17.45f));
			colorWhite.SetFill ();
			ovalPath1.Fill ();

			// The outer circle is identical to the declined badge's, traced in the same direction,
			// so the glyph figures below are cut out in the same way.
			UIBezierPath path = new UIBezierPath ();
			path.MoveTo (new CGPoint (12, 21.91f));
			path.AddCurveToPoint (new CGPoint (15.84f, 21.13f), new CGPoint (13.36f, 21.91f), new CGPoint (14.64f, 21.65f));
			path.AddCurveToPoint (new CGPoint (19.02f, 18.97f), new CGPoint (17.04f, 20.61f), new CGPoint (18.1f, 19.89f));
			path.AddCurveToPoint (new CGPoint (21.18f, 15.8f), new CGPoint (19.94f, 18.05f), new CGPoint (20.66f, 16.99f));
			path.AddCurveToPoint (new CGPoint (21.96f, 11.95f), new CGPoint (21.7f, 14.59f), new CGPoint (21.96f, 13.31f));
			path.AddCurveToPoint (new CGPoint (21.18f, 8.11f), new CGPoint (21.96f, 10.59f), new CGPoint (21.7f, 9.31f));
			path.AddCurveToPoint (new CGPoint (19.02f, 4.93f), new CGPoint (20.66f, 6.91f), new CGPoint (19.94f, 5.85f));
			path.AddCurveToPoint (new CGPoint (15.84f, 2.77f), new CGPoint (18.1f, 4.01f), new CGPoint (17.04f, 3.29f));
			path.AddCurveToPoint (new CGPoint (11.99f, 1.99f), new CGPoint (14.63f, 2.25f), new CGPoint (13.35f, 1.99f));
			path.AddCurveToPoint (new CGPoint (8.14f, 2.77f), new CGPoint (10.63f, 1.99f), new CGPoint (9.35f, 2.25f));
			path.AddCurveToPoint (new CGPoint (4.97f, 4.93f), new CGPoint (6.94f, 3.29f), new CGPoint (5.89f, 4.01f));
			path.AddCurveToPoint (new CGPoint (2.82f, 8.11f), new CGPoint (4.06f, 5.85f), new CGPoint (3.34f, 6.91f));
			path.AddCurveToPoint (new CGPoint (2.04f, 11.95f), new CGPoint (2.3f, 9.31f), new CGPoint (2.04f, 10.59f));
			path.AddCurveToPoint (new CGPoint (2.82f, 15.8f), new CGPoint (2.04f, 13.31f), new CGPoint (2.3f, 14.59f));
			path.AddCurveToPoint (new CGPoint (4.98f, 18.97f), new CGPoint (3.34f, 16.99f), new CGPoint (4.06f, 18.05f));
			path.AddCurveToPoint (new CGPoint (8.15f, 21.13f), new CGPoint (5.9f, 19.89f), new CGPoint (6.95f, 20.61f));
			path.AddCurveToPoint (new CGPoint (12, 21.91f), new CGPoint (9.36f, 21.65f), new CGPoint (10.64f, 21.91f));
			path.ClosePath ();
			// The question-mark hook is traced from the bottom of its stem around its outer edge,
			// from left to top to right and down. That runs against the circle, so it is left
			// unfilled and appears white.
			path.MoveTo (new CGPoint (11.8f, 14.04f));
			path.AddCurveToPoint (new CGPoint (10.99f, 13.24f), new CGPoint (11.26f, 14.04f), new CGPoint (10.99f, 13.77f));
			path.AddCurveToPoint (new CGPoint (10.99f, 13.18f), new CGPoint (10.99f, 13.22f), new CGPoint (10.99f, 13.2f));
			path.AddCurveToPoint (new CGPoint (10.99f, 13.11f), new CGPoint (10.99f, 13.15f), new CGPoint (10.99f, 13.13f));
			path.AddCurveToPoint (new CGPoint (11.36f, 11.91f), new CGPoint (10.99f, 12.61f), new CGPoint (11.11f, 12.21f));
			path.AddCurveToPoint (new CGPoint (12.25f, 11.08f), new CGPoint (11.6f, 11.61f), new CGPoint (11.9f, 11.33f));
			path.AddCurveToPoint (new CGPoint (13.24f, 10.3f), new CGPoint (12.7f, 10.77f), new CGPoint (13.03f, 10.51f));
			path.AddCurveToPoint (new CGPoint (13.56f, 9.45f), new CGPoint (13.46f, 10.08f), new CGPoint (13.56f, 9.79f));
			path.AddCurveToPoint (new CGPoint (13.14f, 8.52f), new CGPoint (13.56f, 9.07f), new CGPoint (13.42f, 8.76f));
			path.AddCurveToPoint (new CGPoint (12.05f, 8.17f), new CGPoint (12.87f, 8.29f), new CGPoint (12.5f, 8.17f));
			path.AddCurveToPoint (new CGPoint (11.43f, 8.28f), new CGPoint (11.83f, 8.17f), new CGPoint (11.62f, 8.21f));
			path.AddCurveToPoint (new CGPoint (10.92f, 8.59f), new CGPoint (11.24f, 8.35f), new CGPoint (11.07f, 8.45f));
			path.AddCurveToPoint (new CGPoint (10.5f, 9.09f), new CGPoint (10.76f, 8.73f), new CGPoint (10.62f, 8.89f));
			path.AddLineTo (new CGPoint (10.32f, 9.33f));
			path.AddCurveToPoint (new CGPoint (10.01f, 9.62f), new CGPoint (10.23f, 9.45f), new CGPoint (10.12f, 9.55f));
			path.AddCurveToPoint (new CGPoint (9.58f, 9.73f), new CGPoint (9.89f, 9.7f), new CGPoint (9.75f, 9.73f));
			path.AddCurveToPoint (new CGPoint (9.1f, 9.56f), new CGPoint (9.41f, 9.73f), new CGPoint (9.25f, 9.67f));
			path.AddCurveToPoint (new CGPoint (8.88f, 9.04f), new CGPoint (8.95f, 9.43f), new CGPoint (8.88f, 9.26f));
			path.AddCurveToPoint (new CGPoint (8.89f, 8.79f), new CGPoint (8.88f, 8.95f), new CGPoint (8.88f, 8.87f));
			path.AddCurveToPoint (new CGPoint (8.96f, 8.54f), new CGPoint (8.91f, 8.7f), new CGPoint (8.94f, 8.62f));
			path.AddCurveToPoint (new CGPoint (9.99f, 7.32f), new CGPoint (9.11f, 8.07f), new CGPoint (9.45f, 7.67f));
			path.AddCurveToPoint (new CGPoint (12.12f, 6.8f), new CGPoint (10.54f, 6.98f), new CGPoint (11.24f, 6.8f));
			path.AddCurveToPoint (new CGPoint (13.7f, 7.1f), new CGPoint (12.69f, 6.8f), new CGPoint (13.22f, 6.9f));
			path.AddCurveToPoint (new CGPoint (14.88f, 7.96f), new CGPoint (14.19f, 7.29f), new CGPoint (14.58f, 7.58f));
			path.AddCurveToPoint (new CGPoint (15.33f, 9.37f), new CGPoint (15.18f, 8.34f), new CGPoint (15.33f, 8.81f));
			path.AddCurveToPoint (new CGPoint (14.85f, 10.81f), new CGPoint (15.33f, 9.98f), new CGPoint (15.17f, 10.46f));
			path.AddCurveToPoint (new CGPoint (13.65f, 11.81f), new CGPoint (14.54f, 11.16f), new CGPoint (14.14f, 11.49f));
			path.AddCurveToPoint (new CGPoint (12.87f, 12.47f), new CGPoint (13.3f, 12.04f), new CGPoint (13.04f, 12.26f));
			path.AddCurveToPoint (new CGPoint (12.62f, 13.2f), new CGPoint (12.7f, 12.67f), new CGPoint (12.62f, 12.91f));
			path.AddCurveToPoint (new CGPoint (12.62f, 13.26f), new CGPoint (12.62f, 13.21f), new CGPoint (12.62f, 13.23f));
			path.AddCurveToPoint (new CGPoint (12.62f, 13.32f), new CGPoint (12.62f, 13.28f), new CGPoint (12.62f, 13.3f));
			path.AddCurveToPoint (new CGPoint (12.4f, 13.83f), new CGPoint (12.62f, 13.52f), new CGPoint (12.54f, 13.69f));
			path.AddCurveToPoint (new CGPoint (11.8f, 14.04f), new CGPoint (12.26f, 13.97f), new CGPoint (12.06f, 14.04f));
			path.ClosePath ();
			// The dot is a separate closed figure just below the stem, centred near (11.78,
			// 15.99). It is traced from bottom to left, top and right, opposite to the circle, so
			// it is also a white hole.
			path.MoveTo (new CGPoint (11.78f, 17.04f));
			path.AddCurveToPoint (new CGPoint (11.01f, 16.73f), new CGPoint (11.49f, 17.04f), new CGPoint (11.23f, 16.94f));
			path.AddCurveToPoint (new CGPoint (10.69f, 15.99f), new CGPoint (10.8f, 16.53f), new CGPoint (10.69f, 16.29f));
			path.AddCurveToPoint (new CGPoint (11.01f, 15.25f), new CGPoint (10.69f, 15.71f), new CGPoint (10.8f, 15.46f));
			path.AddCurveToPoint (new CGPoint (11.78f, 14.94f), new CGPoint (11.23f, 15.04f), new CGPoint (11.48f, 14.94f));
			path.AddCurveToPoint (new CGPoint (12.55f, 15.25f), new CGPoint (12.07f, 14.94f), new CGPoint (12.33f, 15.04f));
			path.AddCurveToPoint (new CGPoint (12.87f, 15.99f), new CGPoint (12.76f, 15.45f), new CGPoint (12.87f, 15.7f));
			path.AddCurveToPoint (new CGPoint (12.54f, 16.73f), new CGPoint (12.87f, 16.29f), new CGPoint (12.76f, 16.53f));
			path.AddCurveToPoint (new CGPoint (11.78f, 17.04f), new CGPoint (12.32f, 16.94f), new CGPoint (12.07f, 17.04f));
			path.ClosePath ();
			// The fill colour is set right before the single Fill that paints the circle and
			// leaves both glyph figures open.
			colorMaybeOrange.SetFill ();
			path.Fill ();

			// Puts back the caller's CTM and fill colour saved at the start of the method.
			context.RestoreState ();
		}

		/// <summary>
		/// Drawing IconYesStatus_Filled
		/// </summary>
		public static void DrawIcYesStatusFilled ()
		{
			// Forwards a fixed 24 by 24 target at the origin with AspectFit to the two-argument
			// DrawIcYesStatusFilled overload, the same pattern as the other parameterless badge
			// methods.
			DrawIcYesStatusFilled (new CGRect (0, 0, 24, 24), ResizingBehavior.AspectFit);
		}
	}
}

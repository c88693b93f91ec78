/*
 * Draws small vector icons with UIKit and CoreGraphics, either straight into whatever graphics
 * context is current or into offscreen bitmaps that are kept for reuse. The two filter methods
 * each have a parameterless overload that forwards a fixed 40 by 41 frame with AspectFit. The full
 * overload saves the context, maps that 40 by 41 design box onto the frame returned by
 * ResizingBehaviorApply, fills hard-coded Bézier paths, and then restores the context. Each
 * ImageOf property renders its icon once through a Draw method inside a temporary image context
 * and stores the result in a static field. Later reads return that same instance.
 */
using System.CodeDom.Compiler;
using Foundation;
using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
	/// <summary>
	/// Generated UIImage factory.
	/// </summary>
	public partial class ScheduleImageUtil : NSObject
	{
		/// <summary>
		/// Draws the image with resizing behavior.
		/// </summary>
		public static void DrawFilter_On_Light()
		{
			// Targets a 40 by 41 rectangle at the origin, the same box the path coordinates below
			// are laid out in, so the caller only has to make a context current before calling.
			DrawFilter_On_Light (new CoreGraphics.CGRect(0, 0, 40, 41), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// Draws the image within an area with the specified resizing behavior.
		/// </summary>
		/// <param name="targetFrame">
		/// The target area to draw into.
		/// </param>
		/// <param name="resizing">
		/// The resizing behavior to apply when drawing.
		/// </param>
		public static void DrawFilter_On_Light(CoreGraphics.CGRect targetFrame, ResizingBehavior resizing)
		{
			// Precondition: a UIKit graphics context must be current, for example inside a view's
			// Draw or between BeginImageContext and EndImageContext; otherwise context is null and
			// the next line throws.
			var context = UIGraphics.GetCurrentContext ();

			// Paired with RestoreState at the end, so the translation, scaling and fill colours
			// set below do not leak into the caller's later drawing.
			context.SaveState();

			// The design box is passed as the source size. Everything below is drawn in its 0–40
			// by 0–41 units, and the returned rectangle decides where those units land in the
			// target.
			var resizedFrame = ResizingBehaviorApply(resizing, new CoreGraphics.CGRect(0, 0, 40, 41), targetFrame);
			// Translating before scaling places the icon's origin at the corner of resizedFrame in
			// caller units, while the scale applies only to the path coordinates that follow.
			context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
			// Design units become target units. For example, a resizedFrame of (10, 0, 80, 82)
			// gives scales of 2 and 2, so the point (38, 8.44) lands at (86, 16.88).
			context.ScaleCTM(resizedFrame.Width / 40, resizedFrame.Height / 41);

			// Used only for the small circle drawn last. The main shape is filled with SEBlueColor
			// instead.
			var fillColor = UIColor.FromRGBA (1.000f, 0.271f, 0.227f, 1.000f);

			// One path with four closed subpaths: three horizontal bars, then the outline that
			// surrounds them. Because they share a path, they are filled in a single call with one
			// colour.
			var roundPath = new UIBezierPath();
			// First and widest bar, spanning x 10.18 to 26.81 (width 16.63) and y 15.22 to 17.62,
			// with rounded ends. It is traced right to left along its top edge, which is
			// counterclockwise on screen.
			roundPath.MoveTo(new CoreGraphics.CGPoint(26.81f, 15.22f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(10.18f, 15.22f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(9.26f, 15.55f), new CoreGraphics.CGPoint(9.81f, 15.22f), new CoreGraphics.CGPoint(9.5f, 15.33f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(8.91f, 16.44f), new CoreGraphics.CGPoint(9.02f, 15.77f), new CoreGraphics.CGPoint(8.91f, 16.07f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(9.26f, 17.29f), new CoreGraphics.CGPoint(8.91f, 16.79f), new CoreGraphics.CGPoint(9.02f, 17.08f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.18f, 17.62f), new CoreGraphics.CGPoint(9.5f, 17.51f), new CoreGraphics.CGPoint(9.81f, 17.62f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(26.81f, 17.62f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.72f, 17.29f), new CoreGraphics.CGPoint(27.17f, 17.62f), new CoreGraphics.CGPoint(27.48f, 17.51f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(28.09f, 16.44f), new CoreGraphics.CGPoint(27.96f, 17.08f), new CoreGraphics.CGPoint(28.09f, 16.79f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.72f, 15.55f), new CoreGraphics.CGPoint(28.09f, 16.07f), new CoreGraphics.CGPoint(27.96f, 15.77f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(26.81f, 15.22f), new CoreGraphics.CGPoint(27.48f, 15.33f), new CoreGraphics.CGPoint(27.17f, 15.22f));
			roundPath.ClosePath();
			// Second bar, spanning x 12.41 to 24.60 (width 12.19). Like the first, its midpoint is
			// at x 18.5, so the bars stay centred under each other.
			roundPath.MoveTo(new CoreGraphics.CGPoint(24.6f, 20.47f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(12.41f, 20.47f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.49f, 20.8f), new CoreGraphics.CGPoint(12.04f, 20.47f), new CoreGraphics.CGPoint(11.73f, 20.58f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.14f, 21.54f), new CoreGraphics.CGPoint(11.28f, 21f), new CoreGraphics.CGPoint(11.17f, 21.24f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.13f, 21.67f), new CoreGraphics.CGPoint(11.14f, 21.58f), new CoreGraphics.CGPoint(11.13f, 21.63f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.49f, 22.55f), new CoreGraphics.CGPoint(11.13f, 22.04f), new CoreGraphics.CGPoint(11.25f, 22.33f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.75f, 22.73f), new CoreGraphics.CGPoint(11.57f, 22.62f), new CoreGraphics.CGPoint(11.66f, 22.68f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.41f, 22.87f), new CoreGraphics.CGPoint(11.94f, 22.82f), new CoreGraphics.CGPoint(12.16f, 22.87f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(24.6f, 22.87f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.5f, 22.55f), new CoreGraphics.CGPoint(24.96f, 22.87f), new CoreGraphics.CGPoint(25.26f, 22.76f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.86f, 21.67f), new CoreGraphics.CGPoint(25.74f, 22.33f), new CoreGraphics.CGPoint(25.86f, 22.04f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.5f, 20.8f), new CoreGraphics.CGPoint(25.86f, 21.32f), new CoreGraphics.CGPoint(25.74f, 21.03f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(24.6f, 20.47f), new CoreGraphics.CGPoint(25.26f, 20.58f), new CoreGraphics.CGPoint(24.96f, 20.47f));
			roundPath.ClosePath();
			// Third and shortest bar, spanning x 14.73 to 22.28 (width 7.55), again centred on x
			// 18.5 and traced in the same direction as the other bars.
			roundPath.MoveTo(new CoreGraphics.CGPoint(22.28f, 25.74f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(14.73f, 25.74f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.82f, 26.07f), new CoreGraphics.CGPoint(14.36f, 25.74f), new CoreGraphics.CGPoint(14.05f, 25.85f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.61f, 26.32f), new CoreGraphics.CGPoint(13.73f, 26.15f), new CoreGraphics.CGPoint(13.67f, 26.23f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.46f, 26.94f), new CoreGraphics.CGPoint(13.51f, 26.5f), new CoreGraphics.CGPoint(13.46f, 26.71f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.82f, 27.8f), new CoreGraphics.CGPoint(13.46f, 27.3f), new CoreGraphics.CGPoint(13.58f, 27.58f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(14.54f, 28.11f), new CoreGraphics.CGPoint(14.01f, 27.98f), new CoreGraphics.CGPoint(14.25f, 28.08f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(14.73f, 28.12f), new CoreGraphics.CGPoint(14.6f, 28.12f), new CoreGraphics.CGPoint(14.66f, 28.12f));
			roundPath.AddLineTo(new CoreGraphics.CGPoint(22.28f, 28.12f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(23.18f, 27.8f), new CoreGraphics.CGPoint(22.64f, 28.12f), new CoreGraphics.CGPoint(22.94f, 28.02f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(23.53f, 26.94f), new CoreGraphics.CGPoint(23.41f, 27.58f), new CoreGraphics.CGPoint(23.53f, 27.3f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(23.18f, 26.07f), new CoreGraphics.CGPoint(23.53f, 26.58f), new CoreGraphics.CGPoint(23.41f, 26.29f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(22.28f, 25.74f), new CoreGraphics.CGPoint(22.94f, 25.85f), new CoreGraphics.CGPoint(22.64f, 25.74f));
			roundPath.ClosePath();
			// The outline is traced clockwise on screen, opposite to the bars. Under
			// UIBezierPath's default nonzero winding fill, the bars therefore come out as holes in
			// the filled body rather than extra filled areas.
			roundPath.MoveTo(new CoreGraphics.CGPoint(24.42f, 6.21f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.53f, 6.75f), new CoreGraphics.CGPoint(24.8f, 6.38f), new CoreGraphics.CGPoint(25.17f, 6.56f));
			// This curve and the next form a concave notch around the point (32.54, 8.44), which
			// is the centre of the small circle drawn afterwards. The notch reaches y 15.64, 7.20
			// below that centre. With the circle's radius of 5.46, this leaves a gap of about 1.74
			// units.
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.33f, 8.44f), new CoreGraphics.CGPoint(25.4f, 7.29f), new CoreGraphics.CGPoint(25.33f, 7.86f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.54f, 15.64f), new CoreGraphics.CGPoint(25.33f, 12.42f), new CoreGraphics.CGPoint(28.56f, 15.64f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(33.08f, 15.62f), new CoreGraphics.CGPoint(32.72f, 15.64f), new CoreGraphics.CGPoint(32.9f, 15.63f));
			// The body spans about x 3 to 33.93 and y 4.99 to 36.49, so its centre is near (18.47,
			// 20.73), close to the bars' centre line.
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(33.93f, 20.73f), new CoreGraphics.CGPoint(33.65f, 17.24f), new CoreGraphics.CGPoint(33.93f, 18.94f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.72f, 26.82f), new CoreGraphics.CGPoint(33.93f, 22.89f), new CoreGraphics.CGPoint(33.52f, 24.92f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.37f, 31.84f), new CoreGraphics.CGPoint(31.91f, 28.72f), new CoreGraphics.CGPoint(30.8f, 30.39f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(24.44f, 35.25f), new CoreGraphics.CGPoint(27.95f, 33.28f), new CoreGraphics.CGPoint(26.31f, 34.42f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(18.47f, 36.49f), new CoreGraphics.CGPoint(22.57f, 36.08f), new CoreGraphics.CGPoint(20.58f, 36.49f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.49f, 35.25f), new CoreGraphics.CGPoint(16.35f, 36.49f), new CoreGraphics.CGPoint(14.36f, 36.08f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(7.57f, 31.84f), new CoreGraphics.CGPoint(10.63f, 34.42f), new CoreGraphics.CGPoint(8.99f, 33.28f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(4.22f, 26.82f), new CoreGraphics.CGPoint(6.15f, 30.39f), new CoreGraphics.CGPoint(5.03f, 28.72f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(3f, 20.73f), new CoreGraphics.CGPoint(3.41f, 24.92f), new CoreGraphics.CGPoint(3f, 22.89f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(4.21f, 14.65f), new CoreGraphics.CGPoint(3f, 18.58f), new CoreGraphics.CGPoint(3.4f, 16.55f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(5.96f, 11.52f), new CoreGraphics.CGPoint(4.68f, 13.53f), new CoreGraphics.CGPoint(5.27f, 12.49f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(7.56f, 9.62f), new CoreGraphics.CGPoint(6.44f, 10.85f), new CoreGraphics.CGPoint(6.97f, 10.22f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.49f, 6.21f), new CoreGraphics.CGPoint(8.99f, 8.16f), new CoreGraphics.CGPoint(10.63f, 7.03f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(18.46f, 4.99f), new CoreGraphics.CGPoint(14.36f, 5.4f), new CoreGraphics.CGPoint(16.34f, 4.99f));
			roundPath.AddCurveToPoint(new CoreGraphics.CGPoint(24.42f, 6.21f), new CoreGraphics.CGPoint(20.57f, 4.99f), new CoreGraphics.CGPoint(22.56f, 5.4f));
			roundPath.ClosePath();
			// SetFill changes the fill colour of the current context, and Fill on the next line
			// uses it. This is one of the states RestoreState undoes.
			SEBlueColor.SetFill();
			roundPath.Fill();

			// A separate path keeps the circle out of the body's winding calculation, so it can be
			// filled with its own colour. It is four curves around the centre (32.54, 8.44) with
			// radius 38.00 − 32.54 = 5.46.
			var bezierPath = new UIBezierPath();
			bezierPath.MoveTo(new CoreGraphics.CGPoint(38.00f, 8.44f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.54f, 13.89f), new CoreGraphics.CGPoint(38.00f, 11.45f), new CoreGraphics.CGPoint(35.55f, 13.89f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.08f, 8.44f), new CoreGraphics.CGPoint(29.52f, 13.89f), new CoreGraphics.CGPoint(27.08f, 11.45f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.54f, 3.00f), new CoreGraphics.CGPoint(27.08f, 5.44f), new CoreGraphics.CGPoint(29.52f, 3.00f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(38.00f, 8.44f), new CoreGraphics.CGPoint(35.55f, 3.00f), new CoreGraphics.CGPoint(38.00f, 5.44f));
			bezierPath.ClosePath();
			// Replaces the body's fill colour. The circle is filled after the body, so it is
			// painted on top, inside the notch cut out for it.
			fillColor.SetFill();
			bezierPath.Fill();

			// Brings back the caller's transform and fill colour exactly as they were at
			// SaveState.
			context.RestoreState();
		}

		/// <summary>
		/// Draws the image with resizing behavior.
		/// </summary>
		public static void DrawFilter_Off_Light()
		{
			// Same forwarding as the other filter icon: a 40 by 41 box at the origin with
			// AspectFit, drawn into the current context.
			DrawFilter_Off_Light (new CoreGraphics.CGRect(0, 0, 40, 41), ResizingBehavior.AspectFit);
		}

		/// <summary>
		/// Draws the image within an area with the specified resizing behavior.
		/// </summary>
		/// <param name="targetFrame">
		/// The target area to draw into.
		/// </param>
		/// <param name="resizing">
		/// The resizing behavior to apply when drawing.
		/// </param>
		public static void DrawFilter_Off_Light(CoreGraphics.CGRect targetFrame, ResizingBehavior resizing)
		{
			// Needs a current UIKit context, just like the other filter method. A null context
			// fails at SaveState.
			var context = UIGraphics.GetCurrentContext ();

			// Balanced by RestoreState at the end, so the scaling and fill colour stay local to
			// this call.
			context.SaveState();

			// Uses the same design box and mapping as the other filter method. Both icons
			// therefore land in the same place and size when drawn into the same frame.
			var resizedFrame = ResizingBehaviorApply(resizing, new CoreGraphics.CGRect(0, 0, 40, 41), targetFrame);
			context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
			// Identical scaling rule: resizedFrame width over 40 and height over 41. A 20 by 20.5
			// frame halves every coordinate.
			context.ScaleCTM(resizedFrame.Width / 40, resizedFrame.Height / 41);

			// All colour components are 0 with alpha 1, which is opaque black. This whole icon is
			// drawn in this one colour.
			var fillColor = UIColor.FromRGBA (0.000f, 0.000f, 0.000f, 1.000f);

			// One path with five closed subpaths: an outer circle, an inner circle and three bars.
			// They are all filled together in a single call.
			var bezierPath = new UIBezierPath();
			// Outer circle centred near (19.97, 19.75), spanning y 3.50 to 36.00 and x 3.50 to
			// 36.43. It runs from the bottom towards the right, which is counterclockwise on
			// screen.
			bezierPath.MoveTo(new CoreGraphics.CGPoint(19.97f, 36.00f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(26.33f, 34.72f), new CoreGraphics.CGPoint(22.22f, 36.00f), new CoreGraphics.CGPoint(24.34f, 35.57f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(31.58f, 31.20f), new CoreGraphics.CGPoint(28.32f, 33.87f), new CoreGraphics.CGPoint(30.07f, 32.69f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(35.14f, 26.02f), new CoreGraphics.CGPoint(33.09f, 29.71f), new CoreGraphics.CGPoint(34.28f, 27.98f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(36.43f, 19.74f), new CoreGraphics.CGPoint(36.00f, 24.07f), new CoreGraphics.CGPoint(36.43f, 21.97f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(35.13f, 13.47f), new CoreGraphics.CGPoint(36.43f, 17.52f), new CoreGraphics.CGPoint(36.00f, 15.43f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(31.56f, 8.28f), new CoreGraphics.CGPoint(34.27f, 11.51f), new CoreGraphics.CGPoint(33.08f, 9.78f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(26.31f, 4.76f), new CoreGraphics.CGPoint(30.05f, 6.78f), new CoreGraphics.CGPoint(28.30f, 5.61f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(19.96f, 3.50f), new CoreGraphics.CGPoint(24.32f, 3.92f), new CoreGraphics.CGPoint(22.20f, 3.50f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.61f, 4.76f), new CoreGraphics.CGPoint(17.71f, 3.50f), new CoreGraphics.CGPoint(15.59f, 3.92f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(8.36f, 8.28f), new CoreGraphics.CGPoint(11.63f, 5.61f), new CoreGraphics.CGPoint(9.87f, 6.78f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(4.79f, 13.47f), new CoreGraphics.CGPoint(6.84f, 9.78f), new CoreGraphics.CGPoint(5.65f, 11.51f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(3.50f, 19.74f), new CoreGraphics.CGPoint(3.93f, 15.43f), new CoreGraphics.CGPoint(3.50f, 17.52f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(4.80f, 26.02f), new CoreGraphics.CGPoint(3.50f, 21.97f), new CoreGraphics.CGPoint(3.93f, 24.07f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(8.36f, 31.20f), new CoreGraphics.CGPoint(5.66f, 27.98f), new CoreGraphics.CGPoint(6.85f, 29.71f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.61f, 34.72f), new CoreGraphics.CGPoint(9.88f, 32.69f), new CoreGraphics.CGPoint(11.63f, 33.87f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(19.97f, 36.00f), new CoreGraphics.CGPoint(15.59f, 35.57f), new CoreGraphics.CGPoint(17.71f, 36.00f));
			bezierPath.ClosePath();
			// Inner circle traced the opposite way, from the bottom towards the left. Under the
			// default nonzero fill it cancels the outer one and cuts a hole, leaving a ring about
			// 2.98 wide (36.00 − 33.02 at the bottom).
			bezierPath.MoveTo(new CoreGraphics.CGPoint(19.97f, 33.02f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(14.74f, 31.99f), new CoreGraphics.CGPoint(18.11f, 33.02f), new CoreGraphics.CGPoint(16.36f, 32.68f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.45f, 29.14f), new CoreGraphics.CGPoint(13.11f, 31.31f), new CoreGraphics.CGPoint(11.68f, 30.36f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(7.57f, 24.91f), new CoreGraphics.CGPoint(9.22f, 27.93f), new CoreGraphics.CGPoint(8.26f, 26.52f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(6.53f, 19.74f), new CoreGraphics.CGPoint(6.88f, 23.30f), new CoreGraphics.CGPoint(6.53f, 21.58f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(7.57f, 14.57f), new CoreGraphics.CGPoint(6.53f, 17.90f), new CoreGraphics.CGPoint(6.88f, 16.18f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.45f, 10.34f), new CoreGraphics.CGPoint(8.26f, 12.97f), new CoreGraphics.CGPoint(9.22f, 11.56f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(14.73f, 7.50f), new CoreGraphics.CGPoint(11.68f, 9.13f), new CoreGraphics.CGPoint(13.11f, 8.18f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(19.96f, 6.48f), new CoreGraphics.CGPoint(16.35f, 6.82f), new CoreGraphics.CGPoint(18.09f, 6.48f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.20f, 7.50f), new CoreGraphics.CGPoint(21.82f, 6.48f), new CoreGraphics.CGPoint(23.57f, 6.82f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.50f, 10.34f), new CoreGraphics.CGPoint(26.83f, 8.18f), new CoreGraphics.CGPoint(28.26f, 9.13f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.38f, 14.57f), new CoreGraphics.CGPoint(30.73f, 11.56f), new CoreGraphics.CGPoint(31.69f, 12.97f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(33.41f, 19.74f), new CoreGraphics.CGPoint(33.07f, 16.18f), new CoreGraphics.CGPoint(33.41f, 17.90f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(32.38f, 24.91f), new CoreGraphics.CGPoint(33.41f, 21.58f), new CoreGraphics.CGPoint(33.07f, 23.30f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.50f, 29.14f), new CoreGraphics.CGPoint(31.69f, 26.52f), new CoreGraphics.CGPoint(30.73f, 27.93f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.21f, 31.99f), new CoreGraphics.CGPoint(28.26f, 30.36f), new CoreGraphics.CGPoint(26.84f, 31.31f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(19.97f, 33.02f), new CoreGraphics.CGPoint(23.58f, 32.68f), new CoreGraphics.CGPoint(21.84f, 33.02f));
			bezierPath.ClosePath();
			// First bar, spanning x 11.41 to 28.53 (width 17.12) and y 14.31 to 16.66. It is
			// traced counterclockwise like the outer circle. Inside the hole the winding count
			// goes from 0 to nonzero, so the bar is filled.
			bezierPath.MoveTo(new CoreGraphics.CGPoint(11.41f, 16.66f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(28.53f, 16.66f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.47f, 16.34f), new CoreGraphics.CGPoint(28.91f, 16.66f), new CoreGraphics.CGPoint(29.23f, 16.56f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.84f, 15.48f), new CoreGraphics.CGPoint(29.71f, 16.12f), new CoreGraphics.CGPoint(29.84f, 15.83f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(29.47f, 14.62f), new CoreGraphics.CGPoint(29.84f, 15.12f), new CoreGraphics.CGPoint(29.71f, 14.84f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(28.53f, 14.31f), new CoreGraphics.CGPoint(29.23f, 14.41f), new CoreGraphics.CGPoint(28.91f, 14.31f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(11.41f, 14.31f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.48f, 14.62f), new CoreGraphics.CGPoint(11.03f, 14.31f), new CoreGraphics.CGPoint(10.72f, 14.41f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.13f, 15.48f), new CoreGraphics.CGPoint(10.24f, 14.84f), new CoreGraphics.CGPoint(10.13f, 15.12f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(10.48f, 16.34f), new CoreGraphics.CGPoint(10.13f, 15.83f), new CoreGraphics.CGPoint(10.24f, 16.12f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(11.41f, 16.66f), new CoreGraphics.CGPoint(10.72f, 16.56f), new CoreGraphics.CGPoint(11.03f, 16.66f));
			bezierPath.ClosePath();
			// Second bar, spanning x 13.72 to 26.24 (width 12.52). Its midpoint of about 19.98
			// keeps it centred on the ring's centre.
			bezierPath.MoveTo(new CoreGraphics.CGPoint(13.72f, 21.90f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(26.24f, 21.90f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.18f, 21.57f), new CoreGraphics.CGPoint(26.63f, 21.90f), new CoreGraphics.CGPoint(26.94f, 21.79f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.55f, 20.71f), new CoreGraphics.CGPoint(27.43f, 21.36f), new CoreGraphics.CGPoint(27.55f, 21.07f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(27.18f, 19.86f), new CoreGraphics.CGPoint(27.55f, 20.36f), new CoreGraphics.CGPoint(27.43f, 20.07f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(26.24f, 19.54f), new CoreGraphics.CGPoint(26.94f, 19.65f), new CoreGraphics.CGPoint(26.63f, 19.54f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(13.72f, 19.54f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.79f, 19.86f), new CoreGraphics.CGPoint(13.35f, 19.54f), new CoreGraphics.CGPoint(13.04f, 19.65f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.41f, 20.71f), new CoreGraphics.CGPoint(12.54f, 20.07f), new CoreGraphics.CGPoint(12.41f, 20.36f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(12.79f, 21.57f), new CoreGraphics.CGPoint(12.41f, 21.07f), new CoreGraphics.CGPoint(12.54f, 21.36f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(13.72f, 21.90f), new CoreGraphics.CGPoint(13.04f, 21.79f), new CoreGraphics.CGPoint(13.35f, 21.90f));
			bezierPath.ClosePath();
			// Third bar, spanning x 16.09 to 23.87 (width 7.78), also centred near x 19.98. The
			// bars shrink downward like the other filter icon, but here they are filled rather
			// than cut out.
			bezierPath.MoveTo(new CoreGraphics.CGPoint(16.09f, 27.14f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(23.87f, 27.14f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(24.78f, 26.81f), new CoreGraphics.CGPoint(24.24f, 27.14f), new CoreGraphics.CGPoint(24.55f, 27.03f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(25.14f, 25.95f), new CoreGraphics.CGPoint(25.02f, 26.59f), new CoreGraphics.CGPoint(25.14f, 26.30f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(24.78f, 25.10f), new CoreGraphics.CGPoint(25.14f, 25.60f), new CoreGraphics.CGPoint(25.02f, 25.32f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(23.87f, 24.78f), new CoreGraphics.CGPoint(24.55f, 24.89f), new CoreGraphics.CGPoint(24.24f, 24.78f));
			bezierPath.AddLineTo(new CoreGraphics.CGPoint(16.09f, 24.78f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(15.18f, 25.10f), new CoreGraphics.CGPoint(15.72f, 24.78f), new CoreGraphics.CGPoint(15.41f, 24.89f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(14.82f, 25.95f), new CoreGraphics.CGPoint(14.94f, 25.32f), new CoreGraphics.CGPoint(14.82f, 25.60f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(15.18f, 26.81f), new CoreGraphics.CGPoint(14.82f, 26.30f), new CoreGraphics.CGPoint(14.94f, 26.59f));
			bezierPath.AddCurveToPoint(new CoreGraphics.CGPoint(16.09f, 27.14f), new CoreGraphics.CGPoint(15.41f, 27.03f), new CoreGraphics.CGPoint(15.72f, 27.14f));
			bezierPath.ClosePath();
			// A single fill paints the ring and all three bars. Each bar sits inside the hole with
			// no overlap, so no subpath hides another.
			fillColor.SetFill();
			bezierPath.Fill();

			// Undoes the transform and fill colour, leaving the caller's context as it was before
			// the call.
			context.RestoreState();
		}

		/// <summary>
		/// Renders the image once and returns the cached instance.
		/// </summary>
		public static UIImage ImageOfCalendar
		{
			// Lazy getter: the bitmap is created on the first read and cached in the
			// imageOfCalendar field.
			get
			{
				// Once the field is set, every later read returns the same UIImage instance and
				// DrawCalendar is never called again.
				if (imageOfCalendar != null)
				{
					return imageOfCalendar;
				}

				// The 40 by 41 size matches the filter icons' design box. Passing false for opaque
				// keeps the background transparent. A scale of 0 uses the device's main screen
				// scale, so on a 2x screen the bitmap is 80 by 82 pixels.
				UIGraphics.BeginImageContextWithOptions(new CoreGraphics.CGSize(40, 41), false, 0);
				// The bitmap context pushed on the previous line is the current context during
				// this call, so DrawCalendar paints into it rather than into any view.
				DrawCalendar();
				// The image must be taken before EndImageContext, because ending pops the bitmap
				// context it comes from.
				imageOfCalendar = UIGraphics.GetImageFromCurrentImageContext();
				// Every BeginImageContextWithOptions needs a matching EndImageContext. Without it,
				// the bitmap would stay current and later drawing would go into it.
				UIGraphics.EndImageContext();

				return imageOfCalendar;
			}
		}

		/// <summary>
		/// Renders the image once and returns the cached instance.
		/// </summary>
		public static UIImage ImageOfCalendarOffset
		{
			// Same render-once pattern as ImageOfCalendar, but backed by its own field, so each
			// icon is cached independently.
			get
			{
				if (imageOfCalendarOffset != null)
				{
					return imageOfCalendarOffset;
				}

				// Also 40 by 41, transparent, at screen scale, so this image and the calendar
				// image share the same size.
				UIGraphics.BeginImageContextWithOptions(new CoreGraphics.CGSize(40, 41), false, 0);
				DrawCalendarOffset();
				imageOfCalendarOffset = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();

				return imageOfCalendarOffset;
			}
		}

		/// <summary>
		/// Renders the image once and returns the cached instance.
		/// </summary>
		public static UIImage ImageOfIc_rsvp
		{
			// Lazy getter for the smallest icon, cached in imageOfIc_rsvp after the first read.
			get
			{
				if (imageOfIc_rsvp != null)
				{
					return imageOfIc_rsvp;
				}

				// A 14 by 15 point canvas. At a screen scale of 3 this gives a 42 by 45 pixel
				// bitmap.
				UIGraphics.BeginImageContextWithOptions(new CoreGraphics.CGSize(14, 15), false, 0);
				DrawIc_rsvp();
				imageOfIc_rsvp = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();

				return imageOfIc_rsvp;
			}
		}

		/// <summary>
		/// Renders the image once and returns the cached instance.
		/// </summary>
		public static UIImage ImageOfIcNoStatusFilled
		{
			// Render-once getter for imageOfIcNoStatusFilled. The null check means a failed render
			// yields null and is tried again on the next read.
			get
			{
				if (imageOfIcNoStatusFilled != null)
				{
					return imageOfIcNoStatusFilled;
				}

				// A 24 by 24 point, transparent canvas at screen scale.
				UIGraphics.BeginImageContextWithOptions(new CoreGraphics.CGSize(24, 24), false, 0);
				DrawIcNoStatusFilled();
				imageOfIcNoStatusFilled = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();

				return imageOfIcNoStatusFilled;
			}
		}

		/// <summary>
		/// Renders the image once and returns the cached instance.
		/// </summary>
		public static UIImage ImageOfIcMaybeStatusFilled
		{
			// Render-once getter for imageOfIcMaybeStatusFilled, following the same Begin, Draw,
			// Get, End order as the other images.
			get
			{
				if (imageOfIcMaybeStatusFilled != null)
				{
					return imageOfIcMaybeStatusFilled;
				}

				// Uses the same 24 by 24 canvas as ImageOfIcNoStatusFilled, so the two status
				// images come out at the same size.
				UIGraphics.BeginImageContextWithOptions(new CoreGraphics.CGSize(24, 24), false, 0);
				DrawIcMaybeStatusFilled();
				imageOfIcMaybeStatusFilled = UIGraphics.GetImageFromCurrentImageContext();
				UIGraphics.EndImageContext();

				return imageOfIcMaybeStatusFilled;
			}
		}
	}
}

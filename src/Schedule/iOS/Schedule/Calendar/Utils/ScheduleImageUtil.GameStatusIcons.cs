/*
 * Draws small vector status icons with Core Graphics into whatever UIKit graphics context is
 * current, so callers must already be inside a drawing pass or an image context. Each framed
 * method saves the context state and asks ResizingBehaviorApply to fit its fixed design canvas
 * (24, 32 or 12 points square) into the target frame. It then translates and scales the transform
 * so design coordinates map onto that frame, fills one or more Bézier paths, and restores the
 * state. Each parameterless overload passes a square of its design size at the origin with
 * AspectFit.
 */
using Foundation;

using System;

using CoreGraphics;

using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils;

public partial class ScheduleImageUtil : NSObject
{
    //// MARK: - Drawing Methods
	public static void DrawIcYesStatusFilled(CGRect targetFrame, ResizingBehavior resizing)
	{
        using var context = UIGraphics.GetCurrentContext();
        // The transform and fill-color changes below affect the shared current context. Pairing
        // this SaveState with the RestoreState at the end keeps them from leaking into whatever
        // the caller draws next.
        context.SaveState();

        // The 24 by 24 rectangle is the design canvas that every coordinate below is written in.
        // The resizing behavior decides where, and how large, it lands inside targetFrame.
        var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 24, 24), targetFrame);
        // Translate first, then scale, so the scale applies about the fitted frame's origin. If
        // the fitted frame came back as (10, 10, 48, 48), the factor is 48 / 24 = 2 on each axis,
        // and design point (12, 12) lands at (34, 34). Width and height are divided separately, so
        // a non-square fitted frame would stretch the icon.
        context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
        context.ScaleCTM(resizedFrame.Width / 24, resizedFrame.Height / 24);

		var color2 = UIColor.FromRGBA((nfloat)1, (nfloat)1, (nfloat)1, (nfloat)1);
		var color = UIColor.FromRGBA((nfloat)0.196, (nfloat)0.843, (nfloat)0.294, 1);

		// Fills the full 24-point circle first, as a background behind the colored shape.
		var rectangle = UIBezierPath.FromOval(new CGRect(0, 0, 24, 24));
		color2.SetFill();
		rectangle.Fill();

		// A second oval, inset by 3.27 on each side, drawn with the same fill color as the first.
		var rectangle2 = UIBezierPath.FromOval(new CGRect((nfloat)3.27, (nfloat)3.27, (nfloat)17.45, (nfloat)17.45));
		color2.SetFill();
		rectangle2.Fill();

		// One path holding two closed subpaths: a ring of Bézier arcs spanning roughly 2 to 22 on
		// each axis, then, after the MoveTo below, a check-mark shape inside it. Both are filled
		// by a single call, so how they combine follows the path's fill rule.
		var ovalPath = new UIBezierPath();
		ovalPath.MoveTo(new CGPoint(12, 21.91f));
		ovalPath.AddCurveToPoint(new CGPoint(15.84f, 21.13f), new CGPoint(13.36f, 21.91f), new CGPoint(14.64f, 21.65f));
		ovalPath.AddCurveToPoint(new CGPoint(19.02f, 18.97f), new CGPoint(17.04f, 20.61f), new CGPoint(18.1f, 19.89f));
		ovalPath.AddCurveToPoint(new CGPoint(21.18f, 15.8f), new CGPoint(19.94f, 18.05f), new CGPoint(20.66f, 16.99f));
		ovalPath.AddCurveToPoint(new CGPoint(21.96f, 11.95f), new CGPoint(21.7f, 14.59f), new CGPoint(21.96f, 13.31f));
		ovalPath.AddCurveToPoint(new CGPoint(21.18f, 8.11f), new CGPoint(21.96f, 10.59f), new CGPoint(21.7f, 9.31f));
		ovalPath.AddCurveToPoint(new CGPoint(19.02f, 4.93f), new CGPoint(20.66f, 6.91f), new CGPoint(19.94f, 5.85f));
		ovalPath.AddCurveToPoint(new CGPoint(15.84f, 2.77f), new CGPoint(18.1f, 4.01f), new CGPoint(17.04f, 3.29f));
		ovalPath.AddCurveToPoint(new CGPoint(11.99f, 1.99f), new CGPoint(14.63f, 2.25f), new CGPoint(13.35f, 1.99f));
		ovalPath.AddCurveToPoint(new CGPoint(8.14f, 2.77f), new CGPoint(10.63f, 1.99f), new CGPoint(9.35f, 2.25f));
		ovalPath.AddCurveToPoint(new CGPoint(4.97f, 4.93f), new CGPoint(6.94f, 3.29f), new CGPoint(5.89f, 4.01f));
		ovalPath.AddCurveToPoint(new CGPoint(2.82f, 8.11f), new CGPoint(4.06f, 5.85f), new CGPoint(3.34f, 6.91f));
		ovalPath.AddCurveToPoint(new CGPoint(2.04f, 11.95f), new CGPoint(2.3f, 9.31f), new CGPoint(2.04f, 10.59f));
		ovalPath.AddCurveToPoint(new CGPoint(2.82f, 15.8f), new CGPoint(2.04f, 13.31f), new CGPoint(2.3f, 14.59f));
		ovalPath.AddCurveToPoint(new CGPoint(4.98f, 18.97f), new CGPoint(3.34f, 16.99f), new CGPoint(4.06f, 18.05f));
		ovalPath.AddCurveToPoint(new CGPoint(8.15f, 21.13f), new CGPoint(5.9f, 19.89f), new CGPoint(6.95f, 20.61f));
		ovalPath.AddCurveToPoint(new CGPoint(12, 21.91f), new CGPoint(9.36f, 21.65f), new CGPoint(10.64f, 21.91f));
		ovalPath.ClosePath();
		// Starts the second subpath at the bottom tip of the check. ClosePath above ended the
		// circle, so this contour is separate.
		ovalPath.MoveTo(new CGPoint(10.91f, 16.71f));
		ovalPath.AddCurveToPoint(new CGPoint(10.45f, 16.61f), new CGPoint(10.74f, 16.71f), new CGPoint(10.58f, 16.68f));
		ovalPath.AddCurveToPoint(new CGPoint(10.05f, 16.25f), new CGPoint(10.31f, 16.54f), new CGPoint(10.18f, 16.42f));
		ovalPath.AddLineTo(new CGPoint(7.6f, 13.24f));
		ovalPath.AddCurveToPoint(new CGPoint(7.42f, 12.94f), new CGPoint(7.52f, 13.14f), new CGPoint(7.47f, 13.04f));
		ovalPath.AddCurveToPoint(new CGPoint(7.36f, 12.6f), new CGPoint(7.38f, 12.82f), new CGPoint(7.36f, 12.71f));
		ovalPath.AddCurveToPoint(new CGPoint(7.59f, 12.04f), new CGPoint(7.36f, 12.38f), new CGPoint(7.44f, 12.19f));
		ovalPath.AddCurveToPoint(new CGPoint(8.14f, 11.79f), new CGPoint(7.74f, 11.87f), new CGPoint(7.92f, 11.79f));
		ovalPath.AddCurveToPoint(new CGPoint(8.52f, 11.88f), new CGPoint(8.29f, 11.79f), new CGPoint(8.41f, 11.82f));
		ovalPath.AddCurveToPoint(new CGPoint(8.88f, 12.21f), new CGPoint(8.64f, 11.94f), new CGPoint(8.76f, 12.05f));
		ovalPath.AddLineTo(new CGPoint(10.87f, 14.77f));
		ovalPath.AddLineTo(new CGPoint(15.04f, 8.07f));
		ovalPath.AddCurveToPoint(new CGPoint(15.74f, 7.62f), new CGPoint(15.22f, 7.77f), new CGPoint(15.45f, 7.62f));
		ovalPath.AddCurveToPoint(new CGPoint(16.31f, 7.83f), new CGPoint(15.95f, 7.62f), new CGPoint(16.14f, 7.69f));
		ovalPath.AddCurveToPoint(new CGPoint(16.56f, 8.37f), new CGPoint(16.48f, 7.96f), new CGPoint(16.56f, 8.14f));
		ovalPath.AddCurveToPoint(new CGPoint(16.48f, 8.7f), new CGPoint(16.56f, 8.48f), new CGPoint(16.53f, 8.59f));
		ovalPath.AddCurveToPoint(new CGPoint(16.32f, 9.01f), new CGPoint(16.43f, 8.81f), new CGPoint(16.38f, 8.91f));
		ovalPath.AddLineTo(new CGPoint(11.73f, 16.25f));
		ovalPath.AddCurveToPoint(new CGPoint(11.37f, 16.6f), new CGPoint(11.62f, 16.4f), new CGPoint(11.5f, 16.52f));
		ovalPath.AddCurveToPoint(new CGPoint(10.91f, 16.71f), new CGPoint(11.23f, 16.68f), new CGPoint(11.08f, 16.71f));
		ovalPath.ClosePath();
		// This RGBA value (0.196, 0.843, 0.294) is also used for the dot in DrawIc_in_progress.
		color.SetFill();
		ovalPath.Fill();

		// Restores the transform and fill color saved at the start. It must run after every fill
		// so the next drawing in the same context is unaffected.
		context.RestoreState();
	}

//// MARK: - Canvas Drawings

public static void DrawIc_back()
{
    // Requests the icon at its own 32-point design size, placed at the origin.
    DrawIc_back(new CGRect(0, 0, 32, 32), ResizingBehavior.AspectFit);
}

public static void DrawIc_back(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    // This icon uses a 32-point canvas, so the scale divides by 32 rather than 24.
    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 32, 32), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 32, resizedFrame.Height / 32);

    var path = new UIBezierPath();
    // One closed chevron outline, filled solid black. It starts at the left point (9.76, 16.2) and
    // runs down to the lower end near (22, 25.7). It cuts back in at (12.85, 16.2), goes out to
    // the upper end near (22, 6.7), and returns to the start.
    path.MoveTo(new CGPoint(9.76f, 16.2f));
    path.AddCurveToPoint(new CGPoint(9.85f, 16.71f), new CGPoint(9.76f, 16.38f), new CGPoint(9.79f, 16.55f));
    path.AddCurveToPoint(new CGPoint(10.17f, 17.16f), new CGPoint(9.92f, 16.87f), new CGPoint(10.02f, 17.02f));
    path.AddLineTo(new CGPoint(19.81f, 26.62f));
    path.AddCurveToPoint(new CGPoint(20.7f, 27.0f), new CGPoint(20.05f, 26.87f), new CGPoint(20.35f, 27.0f));
    path.AddCurveToPoint(new CGPoint(21.36f, 26.83f), new CGPoint(20.95f, 27.0f), new CGPoint(21.16f, 26.94f));
    path.AddCurveToPoint(new CGPoint(21.83f, 26.37f), new CGPoint(21.55f, 26.72f), new CGPoint(21.71f, 26.56f));
    path.AddCurveToPoint(new CGPoint(22.0f, 25.71f), new CGPoint(21.94f, 26.17f), new CGPoint(22.0f, 25.95f));
    path.AddCurveToPoint(new CGPoint(21.61f, 24.8f), new CGPoint(22.0f, 25.36f), new CGPoint(21.87f, 25.06f));
    // The chevron's inner vertex. The straight edges on either side give the arrow a depth of
    // about 3 design points at its tip (9.76 to 12.85).
    path.AddLineTo(new CGPoint(12.85f, 16.2f));
    path.AddLineTo(new CGPoint(21.61f, 7.6f));
    path.AddCurveToPoint(new CGPoint(22.0f, 6.68f), new CGPoint(21.87f, 7.34f), new CGPoint(22.0f, 7.03f));
    path.AddCurveToPoint(new CGPoint(21.83f, 6.02f), new CGPoint(22.0f, 6.43f), new CGPoint(21.94f, 6.21f));
    path.AddCurveToPoint(new CGPoint(21.36f, 5.57f), new CGPoint(21.71f, 5.83f), new CGPoint(21.55f, 5.68f));
    path.AddCurveToPoint(new CGPoint(20.7f, 5.4f), new CGPoint(21.16f, 5.45f), new CGPoint(20.95f, 5.4f));
    path.AddCurveToPoint(new CGPoint(19.81f, 5.77f), new CGPoint(20.35f, 5.4f), new CGPoint(20.05f, 5.52f));
    path.AddLineTo(new CGPoint(10.17f, 15.23f));
    path.AddCurveToPoint(new CGPoint(9.85f, 15.68f), new CGPoint(10.02f, 15.37f), new CGPoint(9.92f, 15.52f));
    path.AddCurveToPoint(new CGPoint(9.76f, 16.2f), new CGPoint(9.79f, 15.84f), new CGPoint(9.76f, 16.02f));
    path.ClosePath();
    // The black fill is fixed here rather than taken from a parameter, so any tint has to be set
    // at this line.
    UIColor.Black.SetFill();
    path.Fill();

    context.RestoreState();
}

public static void DrawIc_final()
{
    // The final, in-progress, postponed, canceled and game icons all share this 12-point canvas.
    DrawIc_final(new CGRect(0, 0, 12, 12), ResizingBehavior.AspectFit);
}

public static void DrawIc_final(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 12, 12), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 12, resizedFrame.Height / 12);

	var color = UIColor.DarkGray;

	// A 7-point dot centered on the 12-point canvas: a 2.5 inset on each side plus 7 gives 12.
	var ovalPath = UIBezierPath.FromOval(new CGRect(2.5f, 2.5f, 7, 7));
	color.SetFill();
	ovalPath.Fill();

	context.RestoreState();
}

public static void DrawIc_in_progress()
{
    DrawIc_in_progress(new CGRect(0, 0, 12, 12), ResizingBehavior.AspectFit);
}

public static void DrawIc_in_progress(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 12, 12), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 12, resizedFrame.Height / 12);

	// The same RGBA as the check mark in DrawIcYesStatusFilled. Between this dot and the final,
	// postponed and canceled dots, only the fill color differs.
	var actuallyGreen = UIColor.FromRGBA((nfloat)0.196, (nfloat)0.843, (nfloat)0.294, 1);

	var ovalPath = UIBezierPath.FromOval(new CGRect(2.5f, 2.5f, 7, 7));
	actuallyGreen.SetFill();
	ovalPath.Fill();

context.RestoreState();
}

public static void DrawIc_postponed()
{
    DrawIc_postponed(new CGRect(0, 0, 12, 12), ResizingBehavior.AspectFit);
}

public static void DrawIc_postponed(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 12, 12), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 12, resizedFrame.Height / 12);

	// Full red, 0.624 green and 0.039 blue, filled into the same centered 7-point dot.
	var actuallyOrange = UIColor.FromRGBA(1, (nfloat)0.624, (nfloat)0.039, 1);

	var ovalPath = UIBezierPath.FromOval(new CGRect(2.5f, 2.5f, 7, 7));
	actuallyOrange.SetFill();
	ovalPath.Fill();

	context.RestoreState();
}

public static void DrawIc_canceled()
{
    DrawIc_canceled(new CGRect(0, 0, 12, 12), ResizingBehavior.AspectFit);
}

public static void DrawIc_canceled(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 12, 12), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 12, resizedFrame.Height / 12);

	// Full red with low green and blue, on the same dot geometry as the other status dots.
	var actuallyRed = UIColor.FromRGBA(1, (nfloat)0.271, (nfloat)0.227, 1);

	var ovalPath = UIBezierPath.FromOval(new CGRect(2.5f, 2.5f, 7, 7));
	actuallyRed.SetFill();
	ovalPath.Fill();

	context.RestoreState();
}

public static void DrawIc_game()
{
	DrawIc_game(new CGRect(0, 0, 12, 12), ResizingBehavior.AspectFit);
}

public static void DrawIc_game(CGRect targetFrame, ResizingBehavior resizing)
{
    using var context = UIGraphics.GetCurrentContext();
    context.SaveState();

    var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 12, 12), targetFrame);
    context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
    context.ScaleCTM(resizedFrame.Width / 12, resizedFrame.Height / 12);

	// RGBA (0.822, 0.325, 0.325), set below as the fill for the flag-shaped path.
	var actuallyRed = UIColor.FromRGBA((nfloat)0.822, (nfloat)0.325, (nfloat)0.325, 1);

	// Traces a flag. The pole runs from (2.5, 9.59) up to about y 2.9. The cloth spans x 2.5 to
	// 9.5 between y 2 and 7.9, with wavy top and bottom edges. The short curves at each end round
	// off the corners.
	var bezierPath = new UIBezierPath();
	bezierPath.MoveTo(new CGPoint(2.8f, 9.9f));
	bezierPath.AddCurveToPoint(new CGPoint(2.5f, 9.59f), new CGPoint(2.64f, 9.9f), new CGPoint(2.5f, 9.76f));
	bezierPath.AddLineTo(new CGPoint(2.5f, 2.91f));
	bezierPath.AddCurveToPoint(new CGPoint(2.95f, 2.21f), new CGPoint(2.5f, 2.54f), new CGPoint(2.68f, 2.33f));
	bezierPath.AddCurveToPoint(new CGPoint(4.1f, 2.0f), new CGPoint(3.25f, 2.07f), new CGPoint(3.48f, 2.0f));
	bezierPath.AddCurveToPoint(new CGPoint(7.85f, 2.73f), new CGPoint(5.56f, 2.0f), new CGPoint(6.47f, 2.73f));
	bezierPath.AddCurveToPoint(new CGPoint(9.09f, 2.56f), new CGPoint(8.53f, 2.73f), new CGPoint(8.89f, 2.56f));
	bezierPath.AddCurveToPoint(new CGPoint(9.5f, 2.9f), new CGPoint(9.31f, 2.56f), new CGPoint(9.5f, 2.68f));
	bezierPath.AddLineTo(new CGPoint(9.5f, 6.99f));
	bezierPath.AddCurveToPoint(new CGPoint(9.05f, 7.69f), new CGPoint(9.5f, 7.36f), new CGPoint(9.32f, 7.57f));
	bezierPath.AddCurveToPoint(new CGPoint(7.9f, 7.9f), new CGPoint(8.75f, 7.83f), new CGPoint(8.52f, 7.9f));
	bezierPath.AddCurveToPoint(new CGPoint(4.15f, 7.17f), new CGPoint(6.52f, 7.9f), new CGPoint(5.6f, 7.17f));
	bezierPath.AddCurveToPoint(new CGPoint(3.1f, 7.36f), new CGPoint(3.57f, 7.17f), new CGPoint(3.2f, 7.31f));
	// The right edge of the pole sits 0.6 points from its left edge at 2.5, which sets the pole's
	// width.
	bezierPath.AddLineTo(new CGPoint(3.1f, 9.59f));
	bezierPath.AddCurveToPoint(new CGPoint(2.8f, 9.9f), new CGPoint(3.1f, 9.76f), new CGPoint(2.96f, 9.9f));
	bezierPath.ClosePath();
	actuallyRed.SetFill();
	bezierPath.Fill();

	context.RestoreState();
}

public static void DrawTime_out()
{
    // Unlike the other parameterless overloads, this one requests a 130-point square.
    DrawTime_out(new CGRect(0, 0, 130, 130), ResizingBehavior.AspectFit);
}
}

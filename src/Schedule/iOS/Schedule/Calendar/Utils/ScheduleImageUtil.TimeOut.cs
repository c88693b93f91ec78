/*
 * Draws a fixed 130-by-130-unit vector picture into whichever UIKit graphics context is current.
 * The picture is moved and scaled so it fills the rectangle that the resizing helper returns for
 * the caller's frame. All of the work happens in one static method. It first sets up the
 * transform, then paints a light oval backdrop and four groups of shapes, each built as a base
 * fill, a shading fill and a navy outline. The shapes are painted in order, so later fills cover
 * earlier ones. Every context state push is popped before the method returns, so the caller's
 * transform, clip and fill colour come back unchanged.
 */
using System;

using Foundation;
using UIKit;
using CoreGraphics;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
    public partial class ScheduleImageUtil : NSObject
    {
        /// <summary>
        /// A current UIKit graphics context must exist when this is called, as inside a view's Draw
        /// override or an image renderer block. The method keeps no state between calls, so it can
        /// be called repeatedly for different frames. All coordinates below are in the 130-unit
        /// design space and become points only through the transform set up next.
        /// </summary>
        public static void DrawTime_out(CGRect targetFrame, ResizingBehavior resizing)
        {
            //// General Declarations
            var c = UIGraphics.GetCurrentContext();

            //// Resize to Target Frame
            c.SaveState();
            // The design space is the rectangle (0, 0, 130, 130). The helper receives the resizing
            // behaviour, that design rectangle and the caller's frame, and returns the rectangle
            // the icon will occupy. Only that returned rectangle's origin and size drive the two
            // transform calls below.
            var resizedFrame = ResizingBehaviorApply(resizing, new CGRect(0, 0, 130, 130), targetFrame);
            // Worked example: if the returned rectangle is (10, 20, 65, 65), the origin moves to
            // (10, 20) and the scale becomes 65 / 130 = 0.5 on both axes. The design point (64.07,
            // 48.43) then lands at (10 + 32.035, 20 + 24.215) = (42.035, 44.215). Translate must
            // come before scale, because in the reverse order the offset itself would be halved.
            c.TranslateCTM(resizedFrame.X, resizedFrame.Y);
            // Width and height are scaled independently, so a returned rectangle with a different
            // aspect ratio stretches the picture, and a zero width or height collapses it. The
            // casts keep the division in nfloat, matching the CGRect fields.
            c.ScaleCTM(resizedFrame.Width / (nfloat)(130f), resizedFrame.Height / (nfloat)(130f));


            //// Color Declarations
            var color18 = UIColor.FromRGBA((nfloat)1.000, (nfloat)1.000, (nfloat)1.000, (nfloat)1.000);
            // color_litegray is used only once, for the backdrop circle drawn first, so everything
            // else sits on top of it.
            var color_litegray = UIColor.FromRGBA((nfloat)0.780, (nfloat)0.906, (nfloat)0.953, (nfloat)1.000);
            // color12 is the shading colour. It is laid over the white base of the same two
            // groups, after the base and before their outlines.
            var color12 = UIColor.FromRGBA((nfloat)0.878, (nfloat)0.945, (nfloat)0.980, (nfloat)1.000);
            // color_navy is used only for the four outline paths. All four use the even-odd rule,
            // and each is painted last in its group so the outline sits on top of that group's
            // fills.
            var color_navy = UIColor.FromRGBA((nfloat)0.000, (nfloat)0.278, (nfloat)0.486, (nfloat)1.000);
            // color_pink fills the two plain quadrilaterals, the bottom block and the left block.
            // Each is then partly covered by a color_shirt piece and finally framed in navy.
            var color_pink = UIColor.FromRGBA((nfloat)0.976, (nfloat)0.773, (nfloat)0.659, (nfloat)1.000);
            var color_shirt = UIColor.FromRGBA((nfloat)0.969, (nfloat)0.663, (nfloat)0.490, (nfloat)1.000);

            //// Group 2
            {
                //// Clip Drawing

                c.SaveState();
                // The transparency layer gathers everything drawn until the matching
                // EndTransparencyLayer into one off-screen group. The group is composited onto the
                // destination once, using the alpha, blend mode and shadow that were in effect
                // when the layer began. If the caller has set a partial alpha or a shadow,
                // overlapping shapes are therefore blended as one picture rather than one by one.
                c.BeginTransparencyLayer(null);
                var rectanglePath = UIBezierPath.FromRect(new CGRect(0, 0, 130, 130));
                // Clipping to the 130-unit square, in the already scaled space, limits painting to
                // the returned rectangle. Any curve control or fill that reaches past the design
                // bounds cannot spill onto neighbouring content. Clips only ever shrink the
                // drawable area, and the save above makes this one temporary.
                rectanglePath.AddClip();
                {
                    //// Clip 2 Drawing
                    c.SaveState();
                    c.BeginTransparencyLayer(null);
                    // The variable is reused for the inner clip path. The outer clip was already
                    // applied to the context, so overwriting the reference does not undo it.
                    rectanglePath = UIBezierPath.FromRect(new CGRect(0, 0, 130, 130));
                    rectanglePath.AddClip();
                    // The backdrop circle has a diameter of 104 at (13.85, 12.95), so it spans x
                    // 13.85 to 117.85 and y 12.95 to 116.95, centred on (65.85, 64.95). Some later
                    // shapes, such as the bottom frame reaching y 121.22, extend past it but stay
                    // inside the 130-unit clip.
                    UIBezierPath ovalPath = UIBezierPath.FromOval(new CGRect(13.85, 12.95, 104, 104));
                    color_litegray.SetFill();
                    ovalPath.Fill();


                    //// Bezier 2 Drawing
                    UIBezierPath bezier23Path = new UIBezierPath();
                    bezier23Path.MoveTo(new CGPoint(64.07, 48.43));
                    bezier23Path.AddLineTo(new CGPoint(74.47, 66.63));
                    // UIBezierPath.AddCurveToPoint takes the end point first and the two control
                    // points after it. Here the curve ends at (76.42, 88.73) with controls (78.86,
                    // 72.54) and (78.84, 77.72). Copying coordinates from a CGPath call, which
                    // takes the end point last, would bend the curve badly.
                    bezier23Path.AddCurveToPoint(new CGPoint(76.42, 88.73), new CGPoint(78.86, 72.54), new CGPoint(78.84, 77.72));
                    // The second control point equals the end point (73.17, 110.18), and the next
                    // curve's first control point also sits there. The tangent on each side
                    // therefore comes only from the other control point, so the outline turns a
                    // sharp corner at that point instead of a smooth bend.
                    bezier23Path.AddCurveToPoint(new CGPoint(73.17, 110.18), new CGPoint(74.64, 97.67), new CGPoint(73.17, 110.18));
                    bezier23Path.AddCurveToPoint(new CGPoint(56.27, 110.18), new CGPoint(73.17, 110.18), new CGPoint(58.22, 110));
                    bezier23Path.AddCurveToPoint(new CGPoint(54.97, 91.33), new CGPoint(54.32, 110.37), new CGPoint(54.36, 92.15));
                    bezier23Path.AddCurveToPoint(new CGPoint(56.27, 67.93), new CGPoint(56.05, 78.82), new CGPoint(55.08, 69.13));
                    bezier23Path.AddCurveToPoint(new CGPoint(64.02, 65.23), new CGPoint(57.46, 66.75), new CGPoint(62.01, 61.63));
                    bezier23Path.AddLineTo(new CGPoint(54.97, 48.43));
                    // The closing curve bows up to about y 44.3 between (54.97, 48.43) and the
                    // start point. This rounds the top edge, and the navy outline's inner edge
                    // later follows that rounded edge.
                    bezier23Path.AddCurveToPoint(new CGPoint(64.07, 48.43), new CGPoint(56.6, 44.75), new CGPoint(58.36, 44.3));
                    bezier23Path.ClosePath();
                    color18.SetFill();
                    bezier23Path.Fill();


                    //// Bezier 5 Drawing
                    UIBezierPath bezier27Path = new UIBezierPath();
                    bezier27Path.MoveTo(new CGPoint(70.85, 78.65));
                    bezier27Path.AddCurveToPoint(new CGPoint(61.1, 50.7), new CGPoint(71.43, 68.35), new CGPoint(68.5, 62.12));
                    bezier27Path.AddLineTo(new CGPoint(64.35, 50.7));
                    bezier27Path.AddLineTo(new CGPoint(71.5, 63.7));
                    bezier27Path.AddCurveToPoint(new CGPoint(76.05, 86.45), new CGPoint(76.39, 70.21), new CGPoint(77.78, 74.89));
                    bezier27Path.AddLineTo(new CGPoint(72.15, 108.55));
                    bezier27Path.AddLineTo(new CGPoint(62.4, 108.55));
                    bezier27Path.AddCurveToPoint(new CGPoint(70.85, 78.65), new CGPoint(62.4, 108.55), new CGPoint(70.27, 88.95));
                    bezier27Path.ClosePath();
                    color12.SetFill();
                    bezier27Path.Fill();


                    //// Bezier 9 Drawing
                    UIBezierPath bezier31Path = new UIBezierPath();
                    bezier31Path.MoveTo(new CGPoint(56.43, 48.39));
                    bezier31Path.AddLineTo(new CGPoint(65.16, 64.61));
                    bezier31Path.AddCurveToPoint(new CGPoint(65.22, 64.73), new CGPoint(65.18, 64.65), new CGPoint(65.2, 64.69));
                    bezier31Path.AddCurveToPoint(new CGPoint(65.37, 65.33), new CGPoint(65.32, 64.92), new CGPoint(65.37, 65.12));
                    // The inner edge dips around the strip x 62.77 to 65.37 from about y 65 to 86.
                    // That strip lies outside the inner contour but inside the outer one, so
                    // even-odd also paints it as a 2.6-unit navy line inside the shape.
                    bezier31Path.AddLineTo(new CGPoint(65.37, 84.83));
                    bezier31Path.AddCurveToPoint(new CGPoint(64.07, 86.13), new CGPoint(65.37, 85.55), new CGPoint(64.79, 86.13));
                    bezier31Path.AddCurveToPoint(new CGPoint(62.77, 84.83), new CGPoint(63.35, 86.13), new CGPoint(62.77, 85.55));
                    bezier31Path.AddLineTo(new CGPoint(62.77, 65.69));
                    bezier31Path.AddCurveToPoint(new CGPoint(61.86, 65.07), new CGPoint(62.49, 65.26), new CGPoint(62.17, 65.11));
                    bezier31Path.AddCurveToPoint(new CGPoint(60.21, 65.48), new CGPoint(61.44, 65), new CGPoint(60.86, 65.11));
                    bezier31Path.AddCurveToPoint(new CGPoint(57.85, 68.9), new CGPoint(58.84, 66.25), new CGPoint(57.85, 67.72));
                    bezier31Path.AddCurveToPoint(new CGPoint(57.88, 70.83), new CGPoint(57.85, 69.45), new CGPoint(57.87, 70.09));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.25, 91.57), new CGPoint(57.98, 74.75), new CGPoint(58.15, 81.31));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.15, 91.88), new CGPoint(56.23, 91.68), new CGPoint(56.2, 91.78));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.14, 91.92), new CGPoint(56.15, 91.89), new CGPoint(56.14, 91.91));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.07, 92.51), new CGPoint(56.12, 92.05), new CGPoint(56.09, 92.24));
                    bezier31Path.AddCurveToPoint(new CGPoint(55.94, 94.69), new CGPoint(56.01, 93.05), new CGPoint(55.97, 93.8));
                    bezier31Path.AddCurveToPoint(new CGPoint(55.96, 101.09), new CGPoint(55.88, 96.48), new CGPoint(55.88, 98.8));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.44, 107.23), new CGPoint(56.04, 103.39), new CGPoint(56.2, 105.61));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.79, 108.85), new CGPoint(56.56, 107.95), new CGPoint(56.68, 108.49));
                    bezier31Path.AddCurveToPoint(new CGPoint(65.46, 108.82), new CGPoint(58.44, 108.79), new CGPoint(62.09, 108.8));
                    bezier31Path.AddCurveToPoint(new CGPoint(70.82, 108.86), new CGPoint(67.45, 108.83), new CGPoint(69.38, 108.84));
                    bezier31Path.AddCurveToPoint(new CGPoint(72.02, 108.87), new CGPoint(71.27, 108.86), new CGPoint(71.68, 108.87));
                    bezier31Path.AddCurveToPoint(new CGPoint(72.14, 107.93), new CGPoint(72.05, 108.6), new CGPoint(72.09, 108.28));
                    bezier31Path.AddCurveToPoint(new CGPoint(72.84, 102.63), new CGPoint(72.3, 106.61), new CGPoint(72.55, 104.76));
                    bezier31Path.AddCurveToPoint(new CGPoint(75.15, 88.48), new CGPoint(73.43, 98.38), new CGPoint(74.25, 92.99));
                    bezier31Path.AddLineTo(new CGPoint(75.15, 88.45));
                    bezier31Path.AddCurveToPoint(new CGPoint(76.7, 75.86), new CGPoint(76.36, 82.96), new CGPoint(76.93, 79.07));
                    bezier31Path.AddCurveToPoint(new CGPoint(73.43, 67.41), new CGPoint(76.48, 72.72), new CGPoint(75.49, 70.19));
                    bezier31Path.AddCurveToPoint(new CGPoint(73.34, 67.28), new CGPoint(73.4, 67.37), new CGPoint(73.37, 67.32));
                    bezier31Path.AddLineTo(new CGPoint(63.08, 49.32));
                    bezier31Path.AddCurveToPoint(new CGPoint(59.9, 47.34), new CGPoint(61.79, 48.4), new CGPoint(60.75, 47.75));
                    bezier31Path.AddCurveToPoint(new CGPoint(58.05, 46.8), new CGPoint(59, 46.9), new CGPoint(58.42, 46.79));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.43, 48.39), new CGPoint(57.58, 46.82), new CGPoint(57.09, 47.07));
                    bezier31Path.ClosePath();
                    // This MoveTo starts a new subpath without joining it to the previous one.
                    // ClosePath has already returned the pen to (56.43, 48.39), so the jump adds
                    // no connecting line.
                    bezier31Path.MoveTo(new CGPoint(73.17, 110.18));
                    bezier31Path.AddCurveToPoint(new CGPoint(73.16, 111.48), new CGPoint(73.16, 111.48), new CGPoint(73.16, 111.48));
                    bezier31Path.AddLineTo(new CGPoint(72.51, 111.48));
                    bezier31Path.AddCurveToPoint(new CGPoint(70.79, 111.46), new CGPoint(72.1, 111.47), new CGPoint(71.51, 111.47));
                    bezier31Path.AddCurveToPoint(new CGPoint(65.44, 111.42), new CGPoint(69.36, 111.44), new CGPoint(67.43, 111.43));
                    bezier31Path.AddCurveToPoint(new CGPoint(56.39, 111.48), new CGPoint(61.41, 111.39), new CGPoint(57.28, 111.4));
                    bezier31Path.AddCurveToPoint(new CGPoint(54.94, 110.86), new CGPoint(55.69, 111.54), new CGPoint(55.2, 111.16));
                    bezier31Path.AddCurveToPoint(new CGPoint(54.42, 109.92), new CGPoint(54.69, 110.57), new CGPoint(54.53, 110.22));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.88, 107.63), new CGPoint(54.18, 109.31), new CGPoint(54.01, 108.5));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.36, 101.18), new CGPoint(53.6, 105.86), new CGPoint(53.44, 103.51));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.34, 94.61), new CGPoint(53.28, 98.83), new CGPoint(53.28, 96.46));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.48, 92.26), new CGPoint(53.37, 93.68), new CGPoint(53.42, 92.88));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.59, 91.44), new CGPoint(53.51, 91.96), new CGPoint(53.54, 91.68));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.67, 91.08), new CGPoint(53.61, 91.33), new CGPoint(53.64, 91.2));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.72, 90.93), new CGPoint(53.68, 91.05), new CGPoint(53.7, 90.99));
                    bezier31Path.AddCurveToPoint(new CGPoint(55.29, 70.9), new CGPoint(55.54, 81.05), new CGPoint(55.38, 74.79));
                    bezier31Path.AddCurveToPoint(new CGPoint(55.25, 68.9), new CGPoint(55.27, 70.15), new CGPoint(55.25, 69.48));
                    bezier31Path.AddCurveToPoint(new CGPoint(58.93, 63.21), new CGPoint(55.25, 66.5), new CGPoint(57.03, 64.29));
                    bezier31Path.AddCurveToPoint(new CGPoint(61.06, 62.48), new CGPoint(59.58, 62.85), new CGPoint(60.3, 62.58));
                    bezier31Path.AddLineTo(new CGPoint(53.83, 49.05));
                    bezier31Path.AddCurveToPoint(new CGPoint(53.78, 47.91), new CGPoint(53.64, 48.7), new CGPoint(53.62, 48.27));
                    bezier31Path.AddCurveToPoint(new CGPoint(57.94, 44.2), new CGPoint(54.61, 46.04), new CGPoint(55.75, 44.29));
                    bezier31Path.AddCurveToPoint(new CGPoint(61.04, 45), new CGPoint(58.92, 44.16), new CGPoint(59.96, 44.48));
                    bezier31Path.AddCurveToPoint(new CGPoint(64.83, 47.38), new CGPoint(62.13, 45.53), new CGPoint(63.38, 46.33));
                    bezier31Path.AddCurveToPoint(new CGPoint(65.2, 47.79), new CGPoint(64.98, 47.49), new CGPoint(65.11, 47.63));
                    bezier31Path.AddLineTo(new CGPoint(75.56, 65.92));
                    bezier31Path.AddCurveToPoint(new CGPoint(79.3, 75.68), new CGPoint(77.85, 69.03), new CGPoint(79.04, 72.02));
                    bezier31Path.AddCurveToPoint(new CGPoint(77.69, 89), new CGPoint(79.55, 79.28), new CGPoint(78.91, 83.49));
                    bezier31Path.AddCurveToPoint(new CGPoint(75.42, 102.99), new CGPoint(76.81, 93.43), new CGPoint(76, 98.76));
                    bezier31Path.AddCurveToPoint(new CGPoint(74.72, 108.25), new CGPoint(75.12, 105.11), new CGPoint(74.88, 106.94));
                    bezier31Path.AddCurveToPoint(new CGPoint(74.53, 109.78), new CGPoint(74.64, 108.91), new CGPoint(74.57, 109.43));
                    bezier31Path.AddCurveToPoint(new CGPoint(74.48, 110.19), new CGPoint(74.51, 109.96), new CGPoint(74.49, 110.1));
                    bezier31Path.AddLineTo(new CGPoint(74.46, 110.34));
                    bezier31Path.AddLineTo(new CGPoint(73.17, 110.18));
                    bezier31Path.ClosePath();
                    // The third subpath is the triangle (73.17, 110.18), (74.46, 110.34), (73.16,
                    // 111.48). It sits in the corner notch the outer edge skips over and lies
                    // inside no other subpath, so even-odd fills it and closes that corner of the
                    // outline.
                    bezier31Path.MoveTo(new CGPoint(73.17, 110.18));
                    bezier31Path.AddLineTo(new CGPoint(74.46, 110.34));
                    bezier31Path.AddCurveToPoint(new CGPoint(73.16, 111.48), new CGPoint(74.38, 111), new CGPoint(73.82, 111.49));
                    bezier31Path.AddLineTo(new CGPoint(73.17, 110.18));
                    bezier31Path.ClosePath();
                    // The even-odd rule is what lets the inner contour cut a hole. Under the
                    // default nonzero rule, the result would depend on the winding direction of
                    // each subpath, and contours wound the same way would paint the whole interior
                    // navy over the base and shading.
                    bezier31Path.UsesEvenOddFillRule = true;
                    color_navy.SetFill();
                    bezier31Path.Fill();


                    //// Bezier 13 Drawing
                    UIBezierPath bezier35Path = new UIBezierPath();
                    bezier35Path.MoveTo(new CGPoint(78.35, 109.8));
                    bezier35Path.AddLineTo(new CGPoint(51.12, 109.76));
                    bezier35Path.AddLineTo(new CGPoint(50.73, 119.88));
                    bezier35Path.AddLineTo(new CGPoint(77.88, 119.5));
                    bezier35Path.AddLineTo(new CGPoint(78.35, 109.8));
                    bezier35Path.ClosePath();
                    color_pink.SetFill();
                    bezier35Path.Fill();


                    //// Bezier 17 Drawing
                    UIBezierPath bezier39Path = new UIBezierPath();
                    bezier39Path.MoveTo(new CGPoint(54.94, 113.17));
                    bezier39Path.AddCurveToPoint(new CGPoint(53.66, 110.04), new CGPoint(54.13, 111.25), new CGPoint(51.59, 109.84));
                    bezier39Path.AddLineTo(new CGPoint(50.96, 109.56));
                    bezier39Path.AddLineTo(new CGPoint(51.37, 119.68));
                    bezier39Path.AddLineTo(new CGPoint(71.15, 119.66));
                    bezier39Path.AddCurveToPoint(new CGPoint(54.94, 113.17), new CGPoint(68.05, 114.65), new CGPoint(55.95, 115.58));
                    bezier39Path.ClosePath();
                    color_shirt.SetFill();
                    bezier39Path.Fill();


                    //// Bezier 19 Drawing
                    UIBezierPath bezier41Path = new UIBezierPath();
                    bezier41Path.MoveTo(new CGPoint(49.45, 110.89));
                    bezier41Path.AddCurveToPoint(new CGPoint(52.03, 108.28), new CGPoint(49.44, 109.46), new CGPoint(50.6, 108.28));
                    bezier41Path.AddLineTo(new CGPoint(77.06, 108.09));
                    bezier41Path.AddCurveToPoint(new CGPoint(79.68, 110.67), new CGPoint(78.5, 108.08), new CGPoint(79.67, 109.24));
                    bezier41Path.AddLineTo(new CGPoint(79.74, 118.42));
                    bezier41Path.AddCurveToPoint(new CGPoint(77.16, 121.04), new CGPoint(79.75, 119.85), new CGPoint(78.59, 121.03));
                    bezier41Path.AddLineTo(new CGPoint(52.13, 121.22));
                    bezier41Path.AddCurveToPoint(new CGPoint(49.51, 118.64), new CGPoint(50.69, 121.23), new CGPoint(49.52, 120.07));
                    bezier41Path.AddLineTo(new CGPoint(49.45, 110.89));
                    bezier41Path.ClosePath();
                    // The inner subpath is a plain rectangle from (52.05, 110.69) to (77.14,
                    // 118.62). Under even-odd only the ring between it and the outer shape is
                    // painted, about 2.6 units thick, which leaves the pink and shirt fills
                    // visible inside.
                    bezier41Path.MoveTo(new CGPoint(52.05, 110.88));
                    bezier41Path.AddLineTo(new CGPoint(52.11, 118.62));
                    bezier41Path.AddLineTo(new CGPoint(77.14, 118.44));
                    bezier41Path.AddLineTo(new CGPoint(77.08, 110.69));
                    bezier41Path.AddLineTo(new CGPoint(52.05, 110.88));
                    bezier41Path.ClosePath();
                    bezier41Path.UsesEvenOddFillRule = true;
                    color_navy.SetFill();
                    bezier41Path.Fill();


                    //// Bezier Drawing
                    UIBezierPath bezierPath = new UIBezierPath();
                    bezierPath.MoveTo(new CGPoint(50.05, 31.2));
                    bezierPath.AddCurveToPoint(new CGPoint(24.7, 33.8), new CGPoint(37.69, 34.6), new CGPoint(25.31, 31.88));
                    bezierPath.AddCurveToPoint(new CGPoint(24.7, 47.45), new CGPoint(24.09, 35.72), new CGPoint(24.89, 43.43));
                    bezierPath.AddCurveToPoint(new CGPoint(34.45, 50.7), new CGPoint(24.51, 51.46), new CGPoint(26.32, 48.59));
                    bezierPath.AddCurveToPoint(new CGPoint(55.25, 50.05), new CGPoint(42.57, 52.81), new CGPoint(55.25, 50.05));
                    bezierPath.AddCurveToPoint(new CGPoint(76.05, 50.7), new CGPoint(55.25, 50.05), new CGPoint(72.99, 50.41));
                    bezierPath.AddCurveToPoint(new CGPoint(80.6, 42.25), new CGPoint(79.11, 50.98), new CGPoint(81.62, 45.88));
                    bezierPath.AddCurveToPoint(new CGPoint(98.15, 52), new CGPoint(81.72, 43.18), new CGPoint(96.85, 51.35));
                    bezierPath.AddCurveToPoint(new CGPoint(102.7, 53.3), new CGPoint(99.45, 52.65), new CGPoint(100.84, 54.12));
                    bezierPath.AddCurveToPoint(new CGPoint(105.95, 50.05), new CGPoint(104.34, 52.57), new CGPoint(105.7, 51.83));
                    bezierPath.AddCurveToPoint(new CGPoint(104, 46.15), new CGPoint(106.19, 48.36), new CGPoint(104, 46.15));
                    bezierPath.AddLineTo(new CGPoint(77.35, 31.2));
                    bezierPath.AddCurveToPoint(new CGPoint(50.05, 31.2), new CGPoint(68.81, 26.96), new CGPoint(62.41, 27.8));
                    bezierPath.ClosePath();
                    color18.SetFill();
                    bezierPath.Fill();


                    //// Bezier 3 Drawing
                    UIBezierPath bezier25Path = new UIBezierPath();
                    bezier25Path.MoveTo(new CGPoint(105.14, 50.21));
                    bezier25Path.AddLineTo(new CGPoint(105.3, 50.05));
                    bezier25Path.AddCurveToPoint(new CGPoint(105.14, 50.21), new CGPoint(105.26, 50.11), new CGPoint(105.2, 50.16));
                    bezier25Path.AddLineTo(new CGPoint(102.05, 53.3));
                    bezier25Path.AddLineTo(new CGPoint(82.55, 44.2));
                    bezier25Path.AddLineTo(new CGPoint(79.95, 48.75));
                    bezier25Path.AddLineTo(new CGPoint(55.9, 50.05));
                    bezier25Path.AddCurveToPoint(new CGPoint(31.85, 50.05), new CGPoint(45.88, 51.57), new CGPoint(40.55, 51.73));
                    bezier25Path.AddLineTo(new CGPoint(26, 50.05));
                    bezier25Path.AddLineTo(new CGPoint(26, 41.42));
                    bezier25Path.AddCurveToPoint(new CGPoint(26, 40.95), new CGPoint(25.97, 41.27), new CGPoint(25.96, 41.11));
                    bezier25Path.AddLineTo(new CGPoint(26, 41.42));
                    bezier25Path.AddCurveToPoint(new CGPoint(81.25, 39.65), new CGPoint(27.31, 46.96), new CGPoint(77.67, 39.34));
                    bezier25Path.AddCurveToPoint(new CGPoint(105.14, 50.21), new CGPoint(84.84, 39.96), new CGPoint(102.5, 52.18));
                    bezier25Path.ClosePath();
                    color12.SetFill();
                    bezier25Path.Fill();


                    //// Bezier 8 Drawing
                    UIBezierPath bezier30Path = new UIBezierPath();
                    bezier30Path.MoveTo(new CGPoint(77.37, 31.69));
                    bezier30Path.AddCurveToPoint(new CGPoint(50.39, 32.45), new CGPoint(69.34, 27.73), new CGPoint(62.76, 29.05));
                    bezier30Path.AddCurveToPoint(new CGPoint(32.96, 34.35), new CGPoint(44.03, 34.2), new CGPoint(37.7, 34.37));
                    bezier30Path.AddCurveToPoint(new CGPoint(30.9, 34.34), new CGPoint(32.23, 34.35), new CGPoint(31.54, 34.35));
                    bezier30Path.AddCurveToPoint(new CGPoint(27.24, 34.36), new CGPoint(29.43, 34.33), new CGPoint(28.21, 34.31));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.87, 34.51), new CGPoint(26.6, 34.39), new CGPoint(26.15, 34.44));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.77, 36.2), new CGPoint(25.82, 34.86), new CGPoint(25.78, 35.42));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.84, 39.79), new CGPoint(25.75, 37.22), new CGPoint(25.79, 38.46));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.89, 41.14), new CGPoint(25.86, 40.23), new CGPoint(25.87, 40.69));
                    bezier30Path.AddCurveToPoint(new CGPoint(26, 47.51), new CGPoint(25.98, 43.4), new CGPoint(26.08, 45.78));
                    bezier30Path.AddCurveToPoint(new CGPoint(26.02, 48.45), new CGPoint(25.98, 47.98), new CGPoint(25.99, 48.27));
                    bezier30Path.AddCurveToPoint(new CGPoint(26.5, 48.49), new CGPoint(26.11, 48.46), new CGPoint(26.26, 48.48));
                    bezier30Path.AddCurveToPoint(new CGPoint(27.25, 48.5), new CGPoint(26.72, 48.5), new CGPoint(26.97, 48.5));
                    bezier30Path.AddCurveToPoint(new CGPoint(34.78, 49.44), new CGPoint(28.76, 48.51), new CGPoint(31.21, 48.52));
                    bezier30Path.AddCurveToPoint(new CGPoint(47.77, 49.87), new CGPoint(38.6, 50.43), new CGPoint(43.61, 50.29));
                    bezier30Path.AddCurveToPoint(new CGPoint(52.92, 49.17), new CGPoint(49.82, 49.66), new CGPoint(51.63, 49.39));
                    bezier30Path.AddCurveToPoint(new CGPoint(54.44, 48.89), new CGPoint(53.57, 49.06), new CGPoint(54.09, 48.96));
                    bezier30Path.AddCurveToPoint(new CGPoint(54.84, 48.81), new CGPoint(54.62, 48.85), new CGPoint(54.75, 48.83));
                    bezier30Path.AddLineTo(new CGPoint(54.94, 48.79));
                    bezier30Path.AddLineTo(new CGPoint(54.97, 48.78));
                    bezier30Path.AddLineTo(new CGPoint(54.97, 48.78));
                    bezier30Path.AddLineTo(new CGPoint(54.97, 48.78));
                    bezier30Path.AddCurveToPoint(new CGPoint(55.19, 48.75), new CGPoint(55.04, 48.76), new CGPoint(55.12, 48.75));
                    bezier30Path.AddLineTo(new CGPoint(55.25, 50.05));
                    bezier30Path.AddCurveToPoint(new CGPoint(55.19, 48.75), new CGPoint(55.19, 48.75), new CGPoint(55.19, 48.75));
                    bezier30Path.AddLineTo(new CGPoint(55.85, 48.72));
                    bezier30Path.AddCurveToPoint(new CGPoint(57.61, 48.65), new CGPoint(56.27, 48.71), new CGPoint(56.87, 48.68));
                    bezier30Path.AddCurveToPoint(new CGPoint(63.33, 48.43), new CGPoint(59.1, 48.59), new CGPoint(61.13, 48.51));
                    bezier30Path.AddCurveToPoint(new CGPoint(75.4, 48.1), new CGPoint(67.71, 48.26), new CGPoint(72.77, 48.1));
                    bezier30Path.AddCurveToPoint(new CGPoint(79.97, 46.25), new CGPoint(77.68, 48.1), new CGPoint(79.21, 47.25));
                    bezier30Path.AddCurveToPoint(new CGPoint(80.44, 43.58), new CGPoint(80.57, 45.47), new CGPoint(80.76, 44.52));
                    // Here the inner edge detours around a slot running from about (59.8, 41.6) to
                    // (82.08, 44.2). The slot lies outside the inner contour but inside the outer
                    // one, so even-odd paints it as a navy stroke about 2.6 units tall across the
                    // middle of the shape.
                    bezier30Path.AddLineTo(new CGPoint(61.14, 44.2));
                    bezier30Path.AddCurveToPoint(new CGPoint(59.8, 42.94), new CGPoint(60.42, 44.22), new CGPoint(59.82, 43.66));
                    bezier30Path.AddCurveToPoint(new CGPoint(61.06, 41.6), new CGPoint(59.78, 42.22), new CGPoint(60.34, 41.62));
                    bezier30Path.AddLineTo(new CGPoint(81.21, 40.95));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.08, 41.25), new CGPoint(81.53, 40.94), new CGPoint(81.84, 41.05));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.08, 41.25), new CGPoint(82.08, 41.25), new CGPoint(82.08, 41.25));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.14, 41.29), new CGPoint(82.08, 41.25), new CGPoint(82.1, 41.26));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.32, 41.41), new CGPoint(82.18, 41.32), new CGPoint(82.24, 41.36));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.94, 41.79), new CGPoint(82.48, 41.51), new CGPoint(82.68, 41.64));
                    bezier30Path.AddCurveToPoint(new CGPoint(84.9, 42.93), new CGPoint(83.45, 42.1), new CGPoint(84.12, 42.49));
                    bezier30Path.AddCurveToPoint(new CGPoint(90.42, 46.01), new CGPoint(86.47, 43.83), new CGPoint(88.46, 44.93));
                    bezier30Path.AddCurveToPoint(new CGPoint(95.74, 48.92), new CGPoint(92.38, 47.09), new CGPoint(94.3, 48.14));
                    bezier30Path.AddCurveToPoint(new CGPoint(97.47, 49.85), new CGPoint(96.46, 49.31), new CGPoint(97.05, 49.63));
                    bezier30Path.AddLineTo(new CGPoint(98.11, 50.2));
                    bezier30Path.AddLineTo(new CGPoint(98.11, 50.2));
                    bezier30Path.AddLineTo(new CGPoint(98.11, 50.2));
                    bezier30Path.AddLineTo(new CGPoint(98.12, 50.21));
                    bezier30Path.AddLineTo(new CGPoint(98.14, 50.22));
                    bezier30Path.AddCurveToPoint(new CGPoint(98.26, 50.28), new CGPoint(98.17, 50.23), new CGPoint(98.21, 50.25));
                    bezier30Path.AddCurveToPoint(new CGPoint(98.7, 50.49), new CGPoint(98.36, 50.33), new CGPoint(98.51, 50.4));
                    bezier30Path.AddCurveToPoint(new CGPoint(100.16, 51.08), new CGPoint(99.08, 50.66), new CGPoint(99.59, 50.89));
                    bezier30Path.AddCurveToPoint(new CGPoint(101.82, 51.51), new CGPoint(100.73, 51.28), new CGPoint(101.31, 51.44));
                    bezier30Path.AddCurveToPoint(new CGPoint(102.82, 51.46), new CGPoint(102.36, 51.58), new CGPoint(102.68, 51.53));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.17, 50.59), new CGPoint(103.57, 51.13), new CGPoint(103.94, 50.86));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.66, 49.22), new CGPoint(104.38, 50.34), new CGPoint(104.56, 49.96));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.08, 47.99), new CGPoint(104.7, 48.96), new CGPoint(104.55, 48.53));
                    bezier30Path.AddCurveToPoint(new CGPoint(103.49, 47.41), new CGPoint(103.88, 47.75), new CGPoint(103.66, 47.55));
                    bezier30Path.AddCurveToPoint(new CGPoint(103.3, 47.25), new CGPoint(103.41, 47.34), new CGPoint(103.34, 47.28));
                    bezier30Path.AddCurveToPoint(new CGPoint(103.28, 47.23), new CGPoint(103.29, 47.24), new CGPoint(103.28, 47.24));
                    bezier30Path.AddLineTo(new CGPoint(85.79, 36.87));
                    bezier30Path.AddLineTo(new CGPoint(85.77, 36.86));
                    bezier30Path.AddLineTo(new CGPoint(77.37, 31.69));
                    bezier30Path.ClosePath();
                    // The outer edge wraps the inner edge at a distance of about 2.6 units. For
                    // example, the inner left side is at x ≈ 25.8 and the outer left side at x ≈
                    // 23.2, and even-odd paints the band between them.
                    bezier30Path.MoveTo(new CGPoint(104, 46.15));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.76, 45.09), new CGPoint(104.75, 45.09), new CGPoint(104.75, 45.09));
                    bezier30Path.AddLineTo(new CGPoint(104.76, 45.1));
                    bezier30Path.AddLineTo(new CGPoint(104.77, 45.1));
                    bezier30Path.AddLineTo(new CGPoint(104.8, 45.12));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.89, 45.19), new CGPoint(104.82, 45.14), new CGPoint(104.85, 45.16));
                    bezier30Path.AddCurveToPoint(new CGPoint(105.19, 45.43), new CGPoint(104.96, 45.25), new CGPoint(105.07, 45.33));
                    bezier30Path.AddCurveToPoint(new CGPoint(106.05, 46.3), new CGPoint(105.42, 45.64), new CGPoint(105.74, 45.93));
                    bezier30Path.AddCurveToPoint(new CGPoint(107.24, 49.58), new CGPoint(106.62, 46.96), new CGPoint(107.44, 48.15));
                    bezier30Path.AddCurveToPoint(new CGPoint(106.17, 52.25), new CGPoint(107.09, 50.61), new CGPoint(106.79, 51.5));
                    bezier30Path.AddCurveToPoint(new CGPoint(103.88, 53.84), new CGPoint(105.57, 52.97), new CGPoint(104.77, 53.44));
                    bezier30Path.AddCurveToPoint(new CGPoint(101.48, 54.08), new CGPoint(103.09, 54.19), new CGPoint(102.21, 54.18));
                    bezier30Path.AddCurveToPoint(new CGPoint(99.3, 53.54), new CGPoint(100.73, 53.98), new CGPoint(99.96, 53.77));
                    bezier30Path.AddCurveToPoint(new CGPoint(97.61, 52.85), new CGPoint(98.64, 53.31), new CGPoint(98.04, 53.05));
                    bezier30Path.AddCurveToPoint(new CGPoint(97.09, 52.6), new CGPoint(97.39, 52.75), new CGPoint(97.22, 52.66));
                    bezier30Path.AddCurveToPoint(new CGPoint(96.95, 52.53), new CGPoint(97.03, 52.57), new CGPoint(96.98, 52.55));
                    bezier30Path.AddLineTo(new CGPoint(96.91, 52.51));
                    bezier30Path.AddLineTo(new CGPoint(96.9, 52.5));
                    bezier30Path.AddLineTo(new CGPoint(96.89, 52.5));
                    bezier30Path.AddCurveToPoint(new CGPoint(97.5, 51.35), new CGPoint(96.89, 52.5), new CGPoint(96.89, 52.5));
                    bezier30Path.AddLineTo(new CGPoint(96.89, 52.5));
                    bezier30Path.AddLineTo(new CGPoint(96.88, 52.49));
                    bezier30Path.AddLineTo(new CGPoint(97.44, 51.45));
                    bezier30Path.AddCurveToPoint(new CGPoint(96.88, 52.49), new CGPoint(96.88, 52.49), new CGPoint(96.88, 52.49));
                    bezier30Path.AddLineTo(new CGPoint(96.23, 52.14));
                    bezier30Path.AddCurveToPoint(new CGPoint(94.5, 51.2), new CGPoint(95.81, 51.91), new CGPoint(95.22, 51.59));
                    bezier30Path.AddCurveToPoint(new CGPoint(89.17, 48.29), new CGPoint(93.06, 50.42), new CGPoint(91.13, 49.37));
                    bezier30Path.AddCurveToPoint(new CGPoint(83.62, 45.19), new CGPoint(87.2, 47.21), new CGPoint(85.2, 46.1));
                    bezier30Path.AddCurveToPoint(new CGPoint(83.18, 44.94), new CGPoint(83.47, 45.11), new CGPoint(83.32, 45.03));
                    bezier30Path.AddCurveToPoint(new CGPoint(82.04, 47.83), new CGPoint(83.09, 45.98), new CGPoint(82.7, 46.97));
                    bezier30Path.AddCurveToPoint(new CGPoint(75.4, 50.7), new CGPoint(80.69, 49.6), new CGPoint(78.32, 50.7));
                    bezier30Path.AddCurveToPoint(new CGPoint(63.42, 51.02), new CGPoint(72.83, 50.7), new CGPoint(67.82, 50.86));
                    bezier30Path.AddCurveToPoint(new CGPoint(57.72, 51.25), new CGPoint(61.23, 51.11), new CGPoint(59.2, 51.19));
                    bezier30Path.AddCurveToPoint(new CGPoint(55.96, 51.32), new CGPoint(56.98, 51.28), new CGPoint(56.38, 51.3));
                    bezier30Path.AddLineTo(new CGPoint(55.41, 51.34));
                    bezier30Path.AddLineTo(new CGPoint(55.37, 51.35));
                    bezier30Path.AddCurveToPoint(new CGPoint(54.94, 51.44), new CGPoint(55.27, 51.37), new CGPoint(55.13, 51.4));
                    bezier30Path.AddCurveToPoint(new CGPoint(53.36, 51.73), new CGPoint(54.57, 51.51), new CGPoint(54.03, 51.61));
                    bezier30Path.AddCurveToPoint(new CGPoint(48.03, 52.46), new CGPoint(52.03, 51.96), new CGPoint(50.16, 52.24));
                    bezier30Path.AddCurveToPoint(new CGPoint(34.12, 51.96), new CGPoint(43.81, 52.89), new CGPoint(38.42, 53.07));
                    bezier30Path.AddCurveToPoint(new CGPoint(27.26, 51.1), new CGPoint(30.9, 51.12), new CGPoint(28.77, 51.11));
                    bezier30Path.AddCurveToPoint(new CGPoint(26.42, 51.09), new CGPoint(26.96, 51.1), new CGPoint(26.67, 51.1));
                    bezier30Path.AddCurveToPoint(new CGPoint(24, 50.18), new CGPoint(25.76, 51.07), new CGPoint(24.69, 51.02));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.45, 48.85), new CGPoint(23.66, 49.77), new CGPoint(23.51, 49.29));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.4, 47.39), new CGPoint(23.38, 48.42), new CGPoint(23.38, 47.92));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.3, 41.29), new CGPoint(23.48, 45.78), new CGPoint(23.39, 43.55));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.24, 39.89), new CGPoint(23.28, 40.82), new CGPoint(23.26, 40.35));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.17, 36.16), new CGPoint(23.19, 38.55), new CGPoint(23.15, 37.25));
                    bezier30Path.AddCurveToPoint(new CGPoint(23.46, 33.41), new CGPoint(23.18, 35.13), new CGPoint(23.24, 34.1));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.11, 32.02), new CGPoint(23.76, 32.48), new CGPoint(24.64, 32.15));
                    bezier30Path.AddCurveToPoint(new CGPoint(27.12, 31.76), new CGPoint(25.68, 31.87), new CGPoint(26.38, 31.8));
                    bezier30Path.AddCurveToPoint(new CGPoint(31.02, 31.74), new CGPoint(28.17, 31.71), new CGPoint(29.51, 31.73));
                    bezier30Path.AddCurveToPoint(new CGPoint(32.97, 31.75), new CGPoint(31.64, 31.75), new CGPoint(32.3, 31.75));
                    bezier30Path.AddCurveToPoint(new CGPoint(49.7, 29.95), new CGPoint(37.66, 31.77), new CGPoint(43.7, 31.6));
                    bezier30Path.AddCurveToPoint(new CGPoint(78.58, 29.39), new CGPoint(62.04, 26.55), new CGPoint(69.54, 24.9));
                    bezier30Path.AddCurveToPoint(new CGPoint(78.68, 29.44), new CGPoint(78.61, 29.4), new CGPoint(78.65, 29.42));
                    bezier30Path.AddLineTo(new CGPoint(87.12, 34.64));
                    bezier30Path.AddLineTo(new CGPoint(104.66, 45.03));
                    bezier30Path.AddCurveToPoint(new CGPoint(104.76, 45.09), new CGPoint(104.69, 45.05), new CGPoint(104.73, 45.07));
                    bezier30Path.AddLineTo(new CGPoint(104, 46.15));
                    bezier30Path.ClosePath();
                    bezier30Path.MoveTo(new CGPoint(25.64, 34.59));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.67, 34.57), new CGPoint(25.64, 34.59), new CGPoint(25.65, 34.58));
                    bezier30Path.AddCurveToPoint(new CGPoint(25.64, 34.59), new CGPoint(25.66, 34.58), new CGPoint(25.64, 34.59));
                    bezier30Path.ClosePath();
                    bezier30Path.UsesEvenOddFillRule = true;
                    // The navy is painted after the white base and the color12 band, so the
                    // outline covers the places where those two fills meet its edges.
                    color_navy.SetFill();
                    bezier30Path.Fill();


                    //// Bezier 21 Drawing
                    UIBezierPath bezier43Path = new UIBezierPath();
                    bezier43Path.MoveTo(new CGPoint(25.38, 55));
                    bezier43Path.AddLineTo(new CGPoint(26.41, 27.79));
                    bezier43Path.AddLineTo(new CGPoint(16.31, 27.04));
                    bezier43Path.AddLineTo(new CGPoint(15.69, 54.18));
                    bezier43Path.AddLineTo(new CGPoint(25.38, 55));
                    bezier43Path.ClosePath();
                    color_pink.SetFill();
                    bezier43Path.Fill();


                    //// Bezier 23 Drawing
                    UIBezierPath bezier45Path = new UIBezierPath();
                    bezier45Path.MoveTo(new CGPoint(21.5, 50.67));
                    bezier45Path.AddCurveToPoint(new CGPoint(24.48, 52.28), new CGPoint(23.33, 51.68), new CGPoint(24.46, 54.35));
                    bezier45Path.AddLineTo(new CGPoint(24.67, 55.01));
                    bezier45Path.AddLineTo(new CGPoint(14.65, 53.55));
                    bezier45Path.AddLineTo(new CGPoint(16.74, 33.87));
                    bezier45Path.AddCurveToPoint(new CGPoint(21.5, 50.67), new CGPoint(21.4, 37.48), new CGPoint(19.21, 49.42));
                    bezier45Path.ClosePath();
                    color_shirt.SetFill();
                    bezier45Path.Fill();


                    //// Bezier 25 Drawing
                    UIBezierPath bezier47Path = new UIBezierPath();
                    bezier47Path.MoveTo(new CGPoint(25.33, 26.08));
                    bezier47Path.AddCurveToPoint(new CGPoint(27.86, 28.76), new CGPoint(26.77, 26.12), new CGPoint(27.9, 27.32));
                    bezier47Path.AddLineTo(new CGPoint(27.13, 53.78));
                    bezier47Path.AddCurveToPoint(new CGPoint(24.45, 56.3), new CGPoint(27.08, 55.21), new CGPoint(25.89, 56.34));
                    bezier47Path.AddLineTo(new CGPoint(16.71, 56.07));
                    bezier47Path.AddCurveToPoint(new CGPoint(14.19, 53.4), new CGPoint(15.28, 56.03), new CGPoint(14.15, 54.83));
                    bezier47Path.AddLineTo(new CGPoint(14.92, 28.38));
                    bezier47Path.AddCurveToPoint(new CGPoint(17.59, 25.86), new CGPoint(14.96, 26.94), new CGPoint(16.16, 25.81));
                    bezier47Path.AddLineTo(new CGPoint(25.33, 26.08));
                    bezier47Path.ClosePath();
                    bezier47Path.MoveTo(new CGPoint(25.26, 28.68));
                    bezier47Path.AddLineTo(new CGPoint(17.52, 28.45));
                    bezier47Path.AddLineTo(new CGPoint(16.79, 53.48));
                    bezier47Path.AddLineTo(new CGPoint(24.53, 53.7));
                    bezier47Path.AddLineTo(new CGPoint(25.26, 28.68));
                    bezier47Path.ClosePath();
                    bezier47Path.UsesEvenOddFillRule = true;
                    color_navy.SetFill();
                    bezier47Path.Fill();
                    // The inner layer is ended and its save restored before the outer pair. The
                    // order must be the reverse of the opening order, because ending or restoring
                    // out of order would mismatch the nesting.
                    c.EndTransparencyLayer();
                    c.RestoreState();

                }
                // Ending the outer layer composites the whole picture onto the destination in a
                // single step. Nothing else is drawn after this.
                c.EndTransparencyLayer();
                c.RestoreState();

                // This pops the save from the start of the method, restoring the caller's
                // transform. Whatever the caller draws next uses its own coordinates again, not
                // the 130-unit icon space.
                c.RestoreState();

            }

        }
    }
}

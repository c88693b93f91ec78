/*
 * Paints a fixed vector picture into the current UIKit graphics context, mapping a 130 by 130
 * design space onto the frame the caller passes in. The single static method saves the context,
 * then translates and scales it using the rectangle returned by ResizingBehaviorApply. It then
 * fills about thirty hard-coded paths inside one transparency layer clipped to the design square.
 * Fill order is the layering: each later fill covers what lies under it, so a base fill, then a
 * shading shape, then a dark outline band are drawn in that order for each part. Every SaveState
 * is paired with a RestoreState, so the caller's transform, clip and fill colour are back as they
 * were when the method returns. A graphics context must be current when it runs, for example
 * inside a view's Draw override or an image context.
 */
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
    public partial class ScheduleImageUtil : NSObject
    {
        public static void DrawFalt_ball()
        {
            DrawFalt_ball(new CoreGraphics.CGRect(0, 0, 130, 130), ResizingBehavior.AspectFit);
        }

        /// <summary>
        /// Draws the whole picture in one pass and returns nothing. targetFrame is in the current
        /// context's coordinates, and resizing goes untouched to ResizingBehaviorApply, which
        /// decides how the art fits a frame of another shape. The method keeps no state and builds
        /// every path afresh on each call, so repeated calls repaint the same image. All
        /// coordinates below are design units, 0 to 130 on both axes, with y growing downward as in
        /// UIKit.
        /// </summary>
        public static void DrawFalt_ball(CoreGraphics.CGRect targetFrame, ResizingBehavior resizing)
        {
            //// Get Graphic Context
            var context = UIGraphics.GetCurrentContext();

            //// Save the context
            context.SaveState();

            //// Resize To Target Frame
            var resizedFrame = ResizingBehaviorApply(resizing, new CoreGraphics.CGRect(0, 0, 130, 130), targetFrame);
            // The translate must come before the scale: the scale then acts in the already-shifted
            // space, so design point (0, 0) lands exactly on the resized frame's origin. With a
            // resized frame of (10, 20, 65, 65), design point (13.35, 13.35) ends up at (10 +
            // 13.35 × 0.5, 20 + 13.35 × 0.5) = (16.675, 26.675). Reversing the two calls would
            // also multiply the offset by the scale factor.
            context.TranslateCTM(resizedFrame.X, resizedFrame.Y);
            // Width and height are divided separately, so the drawing takes on whatever aspect the
            // resized frame has. The divisor 130 matches the 130 by 130 reference rectangle passed
            // to ResizingBehaviorApply above, and the two must change together. A resized frame
            // 260 units wide gives a factor of 2; one 65 wide gives 0.5.
            context.ScaleCTM(resizedFrame.Width / 130f, resizedFrame.Height / 130f);



            ////// Colors
            var color0 = UIColor.FromRGBA(1f, 1f, 1f, 1f);
            // The fill of the large background disc and used nowhere else. All six colours take
            // components from 0 to 1, and this one is fully opaque.
            var color1 = UIColor.FromRGBA(0.78f, 0.906f, 0.953f, 1);
            // The dark outline colour. Every hand-built band about 2.6 units thick and every ring
            // in the picture is filled with it. These bands are mostly painted after the fills
            // they border, so they sit on top of those fills' edges and hide any overlap.
            var color2 = UIColor.FromRGBA(0, 0.278f, 0.486f, 1);
            // The base fill for the rounded blocks, the strip under the white column and the large
            // shape at the lower right. Each of those is painted first in its group, before its
            // shading and its outline.
            var color3 = UIColor.FromRGBA(0.976f, 0.773f, 0.659f, 1);
            // The shading colour. Each shading shape is drawn between a base fill and its outline
            // and deliberately runs a little past the base fill's edges, so that the outline
            // painted next trims it to a clean band.
            var color4 = UIColor.FromRGBA(0.969f, 0.663f, 0.49f, 1);
            // The only colour with alpha below 1, used once, for the translucent strip over the
            // white rectangle. At 0.667, about two thirds of this colour and one third of the
            // white beneath blend together inside the transparency layer.
            var color5 = UIColor.FromRGBA(0.878f, 0.945f, 0.98f, 0.667f);

            // Nested save. The clip set a few lines down lives in this saved state and is dropped
            // by the first of the two closing RestoreState calls, while the second one undoes the
            // translate and scale. Adding or removing a save here means matching the restores at
            // the end; otherwise the caller's context is left shifted, scaled or clipped.
            context.SaveState();
            // Everything painted until EndTransparencyLayer is drawn into a separate group and
            // composited onto the context as one image when the layer ends. Passing null gives the
            // layer no auxiliary dictionary. Begin and End must be balanced, and End is called
            // before the RestoreState that pairs with the save just above.
            context.BeginTransparencyLayer(null);



            ////// gurupu
            ////// basu
            //// path Drawing

            var path = UIBezierPath.FromRect(new CoreGraphics.CGRect(0, 0, 130, 130));
            // Intersects the current clip with the full 0–130 design square, in design units, so
            // after the scale it matches the resized frame. Every coordinate used below stays
            // within 0 to 130, so the clip trims none of these shapes; it only bounds shapes that
            // reach past the square. The rectangle path is used only as a clip and is never
            // filled.
            path.AddClip();


            //// UIBezierPath Drawing
            var uIBezierPath = UIBezierPath.FromOval(new CoreGraphics.CGRect(13.35f, 13.35f, 104, 104));
            // The disc is drawn first, so every later shape paints over it. Its bounding square
            // runs from 13.35 to 117.35, giving a centre of 13.35 + 104 / 2 = 65.35 on both axes
            // and a radius of 52. It therefore sits 0.35 units right of and below the square's
            // centre at 65. Some later shapes reach outside the disc, to x 6.3 on the left and x
            // 123.23 on the right, and are painted there over whatever the context already holds.
            color1.SetFill();
            // Fill works in the current transform, so at a scale of 0.5 the 104-unit diameter
            // becomes 52 points on screen.
            uIBezierPath.Fill();


            //// UIBezierPath 2 Drawing
            var uIBezierPath2 = UIBezierPath.FromRect(new CoreGraphics.CGRect(31.73f, 33.82f, 13.05f, 43.55f));
            // A plain white rectangle from x 31.73 to 44.78 and y 33.82 to 77.37. Its left and
            // right edges are later covered by dark bands centred on those edges, so moving or
            // resizing it means moving those bands too.
            color0.SetFill();
            uIBezierPath2.Fill();


            //// UIBezierPath 3 Drawing
            var uIBezierPath3 = new UIBezierPath();
            // A vertical band 2.6 units wide, x 43.49 to 46.09, centred on x 44.79 so it lies over
            // the white rectangle's right edge at 44.78. The path runs from the top centre: a
            // quarter curve to the right side, down that side, a half-round end, up the left side,
            // and a quarter curve back. The result is a capsule with round ends of radius 1.3.
            uIBezierPath3.MoveTo(new CoreGraphics.CGPoint(44.79f, 47.25f));
            // The curve arguments are the end point first, then the two control points. Each
            // quarter-round corner here uses handles 0.72 long on a radius of 1.3, a ratio of
            // about 0.55, the usual factor for approximating a circular arc with one cubic Bézier.
            // The same 1.3-radius corners with 0.72 handles recur throughout the drawing.
            uIBezierPath3.AddCurveToPoint(new CoreGraphics.CGPoint(46.09f, 48.55f), new CoreGraphics.CGPoint(45.51f, 47.25f), new CoreGraphics.CGPoint(46.09f, 47.83f));
            // This straight run sets the band's length. The band spans y 47.25 to 74.87, and the
            // straight side covers 48.55 to 73.57, which is the full span minus 1.3 at each end
            // for the rounded caps.
            uIBezierPath3.AddLineTo(new CoreGraphics.CGPoint(46.09f, 73.57f));
            uIBezierPath3.AddCurveToPoint(new CoreGraphics.CGPoint(44.79f, 74.87f), new CoreGraphics.CGPoint(46.09f, 74.29f), new CoreGraphics.CGPoint(45.51f, 74.87f));
            uIBezierPath3.AddCurveToPoint(new CoreGraphics.CGPoint(43.49f, 73.57f), new CoreGraphics.CGPoint(44.08f, 74.87f), new CoreGraphics.CGPoint(43.49f, 74.29f));
            uIBezierPath3.AddLineTo(new CoreGraphics.CGPoint(43.49f, 48.55f));
            uIBezierPath3.AddCurveToPoint(new CoreGraphics.CGPoint(44.79f, 47.25f), new CoreGraphics.CGPoint(43.49f, 47.83f), new CoreGraphics.CGPoint(44.08f, 47.25f));
            uIBezierPath3.ClosePath();
            // With one contour that never crosses itself, even-odd and nonzero winding fill the
            // same area. The flag changes the result only for paths that hold a second contour
            // inside the first, as the two block rings and the lower ring further down do. It is
            // set on every hand-built dark path in the method.
            uIBezierPath3.UsesEvenOddFillRule = true;

            // Fill colour is part of the graphics state and stays set until the next SetFill. Each
            // path therefore sets its colour right before filling, even when it repeats the
            // previous one, which lets paths be reordered without changing their colours.
            color2.SetFill();
            // Fill uses the current fill colour and this path's own fill rule. Nothing in the
            // method is stroked, so every outline in the picture is a filled shape with real width
            // that scales along with the frame.
            uIBezierPath3.Fill();


            //// UIBezierPath 4 Drawing
            var uIBezierPath4 = new UIBezierPath();
            // A translucent strip over the left part of the white rectangle. It starts at (33.89,
            // 33.84), runs left along the top to 31.81, straight down to y 77.48, right along the
            // bottom to 39.81, then back up a bowed right edge. It is drawn before the left edge
            // band at x 30.33 to 32.93, which then hides its first 1.12 units (31.81 to 32.93).
            uIBezierPath4.MoveTo(new CoreGraphics.CGPoint(33.89f, 33.84f));

            uIBezierPath4.AddLineTo(new CoreGraphics.CGPoint(31.81f, 33.84f));
            uIBezierPath4.AddLineTo(new CoreGraphics.CGPoint(31.81f, 77.48f));
            uIBezierPath4.AddLineTo(new CoreGraphics.CGPoint(39.81f, 77.48f));
            // From the bottom-right corner at (39.81, 77.48), the right edge rises to (36.63,
            // 67.26). This narrows the strip from 8 units wide at the bottom to about 4.8.
            uIBezierPath4.AddCurveToPoint(new CoreGraphics.CGPoint(36.63f, 67.26f), new CoreGraphics.CGPoint(39.59f, 74.98f), new CoreGraphics.CGPoint(38.05f, 69.81f));
            // Both end points sit at x 36.63, and the control points pull the edge left toward x
            // 35. The strip is therefore at its narrowest, roughly 3 to 5 units, between y 42 and
            // 67.
            uIBezierPath4.AddCurveToPoint(new CoreGraphics.CGPoint(36.63f, 42.14f), new CoreGraphics.CGPoint(34.93f, 64.21f), new CoreGraphics.CGPoint(35.35f, 49.32f));
            // Closes the top by curving from (36.63, 42.14) back to the start at (33.89, 33.84).
            // The strip tapers to about 2 units where it meets the white rectangle's top edge.
            uIBezierPath4.AddCurveToPoint(new CoreGraphics.CGPoint(33.89f, 33.84f), new CoreGraphics.CGPoint(37.65f, 36.4f), new CoreGraphics.CGPoint(35.23f, 34.22f));
            uIBezierPath4.ClosePath();

            color5.SetFill();
            uIBezierPath4.Fill();


            //// UIBezierPath 5 Drawing
            var uIBezierPath5 = new UIBezierPath();
            // The upper part of the right-hand edge, built the same way as the lower capsule but
            // spanning y 33.96 to 42.39. Between its lower end at 42.39 and the lower capsule's
            // top at 47.25, the edge is left open, and the next shape sits in that opening.
            uIBezierPath5.MoveTo(new CoreGraphics.CGPoint(44.79f, 33.96f));
            uIBezierPath5.AddCurveToPoint(new CoreGraphics.CGPoint(46.09f, 35.26f), new CoreGraphics.CGPoint(45.51f, 33.96f), new CoreGraphics.CGPoint(46.09f, 34.54f));
            uIBezierPath5.AddLineTo(new CoreGraphics.CGPoint(46.09f, 41.09f));
            uIBezierPath5.AddCurveToPoint(new CoreGraphics.CGPoint(44.79f, 42.39f), new CoreGraphics.CGPoint(46.09f, 41.81f), new CoreGraphics.CGPoint(45.51f, 42.39f));
            uIBezierPath5.AddCurveToPoint(new CoreGraphics.CGPoint(43.49f, 41.09f), new CoreGraphics.CGPoint(44.08f, 42.39f), new CoreGraphics.CGPoint(43.49f, 41.81f));
            uIBezierPath5.AddLineTo(new CoreGraphics.CGPoint(43.49f, 35.26f));
            uIBezierPath5.AddCurveToPoint(new CoreGraphics.CGPoint(44.79f, 33.96f), new CoreGraphics.CGPoint(43.49f, 34.54f), new CoreGraphics.CGPoint(44.08f, 33.96f));
            uIBezierPath5.ClosePath();
            uIBezierPath5.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath5.Fill();


            //// UIBezierPath 6 Drawing
            var uIBezierPath6 = new UIBezierPath();
            // A C-shaped band, x 37.74 to 42.96 and y 40.92 to 48.47, that bulges left into the
            // white rectangle. It sits in the opening of the right-hand edge. Its outer edge
            // reaches x 37.74 and its inner edge x 40.34, keeping the usual 2.6 thickness, and
            // both ends on the right finish in 1.3-radius round caps.
            uIBezierPath6.MoveTo(new CoreGraphics.CGPoint(42.92f, 42.23f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(41.61f, 43.52f), new CoreGraphics.CGPoint(42.91f, 42.95f), new CoreGraphics.CGPoint(42.32f, 43.53f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(40.63f, 43.87f), new CoreGraphics.CGPoint(41.08f, 43.52f), new CoreGraphics.CGPoint(40.8f, 43.69f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(40.34f, 44.68f), new CoreGraphics.CGPoint(40.45f, 44.06f), new CoreGraphics.CGPoint(40.34f, 44.35f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(40.64f, 45.49f), new CoreGraphics.CGPoint(40.34f, 45), new CoreGraphics.CGPoint(40.45f, 45.29f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(41.67f, 45.87f), new CoreGraphics.CGPoint(40.81f, 45.68f), new CoreGraphics.CGPoint(41.11f, 45.86f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(42.96f, 47.18f), new CoreGraphics.CGPoint(42.38f, 45.87f), new CoreGraphics.CGPoint(42.96f, 46.46f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(41.65f, 48.47f), new CoreGraphics.CGPoint(42.95f, 47.9f), new CoreGraphics.CGPoint(42.36f, 48.47f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(38.74f, 47.27f), new CoreGraphics.CGPoint(40.44f, 48.46f), new CoreGraphics.CGPoint(39.44f, 48.02f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(37.74f, 44.67f), new CoreGraphics.CGPoint(38.05f, 46.53f), new CoreGraphics.CGPoint(37.74f, 45.59f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(38.74f, 42.09f), new CoreGraphics.CGPoint(37.74f, 43.76f), new CoreGraphics.CGPoint(38.06f, 42.82f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(41.63f, 40.92f), new CoreGraphics.CGPoint(39.43f, 41.35f), new CoreGraphics.CGPoint(40.44f, 40.91f));
            uIBezierPath6.AddCurveToPoint(new CoreGraphics.CGPoint(42.92f, 42.23f), new CoreGraphics.CGPoint(42.34f, 40.93f), new CoreGraphics.CGPoint(42.92f, 41.52f));
            uIBezierPath6.ClosePath();
            uIBezierPath6.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath6.Fill();


            //// UIBezierPath 7 Drawing
            var uIBezierPath7 = new UIBezierPath();
            // The left edge band: a plain 2.6 by 43.4 rectangle from x 30.33 to 32.93, centred on
            // x 31.63 so it straddles the white rectangle's left edge at 31.73. Unlike the right
            // edge, it has square ends. Its lower end at y 77.32 falls inside the thick strip
            // outline drawn later, which starts at y 76.18, so the join is hidden.
            uIBezierPath7.MoveTo(new CoreGraphics.CGPoint(30.33f, 77.32f));
            uIBezierPath7.AddLineTo(new CoreGraphics.CGPoint(30.33f, 33.92f));
            uIBezierPath7.AddLineTo(new CoreGraphics.CGPoint(32.93f, 33.92f));
            uIBezierPath7.AddLineTo(new CoreGraphics.CGPoint(32.93f, 77.32f));
            uIBezierPath7.AddLineTo(new CoreGraphics.CGPoint(30.33f, 77.32f));
            uIBezierPath7.ClosePath();
            uIBezierPath7.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath7.Fill();


            //// UIBezierPath 8 Drawing
            var uIBezierPath8 = new UIBezierPath();
            // Base fill of the strip under the white column, y 77.28 to 83.82. Its top edge at
            // 77.28 lies just above the white rectangle's bottom at 77.37, so no gap shows between
            // them.
            uIBezierPath8.MoveTo(new CoreGraphics.CGPoint(24.15f, 83.82f));
            uIBezierPath8.AddLineTo(new CoreGraphics.CGPoint(53.34f, 83.82f));
            // Right end: the curve lifts from the bottom edge at x 53.34 to the top edge at x
            // 55.66, slanting the end by about 2.3 units. The outline caps drawn later at x 53.8
            // and 55.91 follow the same slant.
            uIBezierPath8.AddCurveToPoint(new CoreGraphics.CGPoint(55.66f, 77.28f), new CoreGraphics.CGPoint(53.94f, 81.68f), new CoreGraphics.CGPoint(55.17f, 78.76f));
            uIBezierPath8.AddLineTo(new CoreGraphics.CGPoint(24.15f, 77.28f));
            // One curve closes the left end. Both end points sit at x 24.15, and the control
            // points at about x 19.5 to 19.75 pull it out by about 4.5. A cubic with both handles
            // offset by d bulges 0.75 × d at its midpoint, so the round end is about 3.4 units
            // deep.
            uIBezierPath8.AddCurveToPoint(new CoreGraphics.CGPoint(24.15f, 83.82f), new CoreGraphics.CGPoint(19.75f, 77.28f), new CoreGraphics.CGPoint(19.52f, 83.82f));
            uIBezierPath8.ClosePath();

            color3.SetFill();
            uIBezierPath8.Fill();


            //// UIBezierPath 9 Drawing
            var uIBezierPath9 = new UIBezierPath();
            // Shading over the lower part of the strip. Its top edge is a shallow curve at about y
            // 81.4, and its other sides run slightly past the strip's edges, out to x 21.8 and
            // down to y 83.82. The outline drawn next covers that overrun, so the shading shows
            // only between y 81.4 and the outline's inner edge at 82.72.
            uIBezierPath9.MoveTo(new CoreGraphics.CGPoint(25.98f, 81.4f));
            uIBezierPath9.AddCurveToPoint(new CoreGraphics.CGPoint(24.15f, 78.57f), new CoreGraphics.CGPoint(23.47f, 81.35f), new CoreGraphics.CGPoint(23.72f, 79.49f));
            uIBezierPath9.AddLineTo(new CoreGraphics.CGPoint(21.8f, 78.27f));
            uIBezierPath9.AddLineTo(new CoreGraphics.CGPoint(22.32f, 83.82f));
            uIBezierPath9.AddLineTo(new CoreGraphics.CGPoint(53.26f, 83.82f));
            uIBezierPath9.AddLineTo(new CoreGraphics.CGPoint(54.17f, 81.4f));
            // The shading's top edge runs back from (54.17, 81.4) to the start as one curve. Both
            // ends are at y 81.4 and the controls at 81.37 and 81.45, so the edge stays within
            // 0.05 of level.
            uIBezierPath9.AddCurveToPoint(new CoreGraphics.CGPoint(25.98f, 81.4f), new CoreGraphics.CGPoint(46.11f, 81.37f), new CoreGraphics.CGPoint(28.48f, 81.45f));
            uIBezierPath9.ClosePath();

            color4.SetFill();
            uIBezierPath9.Fill();


            //// UIBezierPath 10 Drawing
            var uIBezierPath10 = new UIBezierPath();
            // Outline of the strip as one closed contour 2.6 thick. It has a lower bar (y 82.72 to
            // 85.32), a round left end curling out to x 19.47, and an upper bar (y 76.18 to 78.78)
            // whose centre line at 77.48 matches the translucent strip's bottom. Both bars end in
            // 1.3-radius caps at x 53.8 and 55.91. The contour goes once round the inside and
            // outside of this shape, so it has no hole.
            uIBezierPath10.MoveTo(new CoreGraphics.CGPoint(22.54f, 82.12f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(24.15f, 82.72f), new CoreGraphics.CGPoint(22.83f, 82.44f), new CoreGraphics.CGPoint(23.32f, 82.72f));
            uIBezierPath10.AddLineTo(new CoreGraphics.CGPoint(52.5f, 82.72f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(53.8f, 84.02f), new CoreGraphics.CGPoint(53.22f, 82.72f), new CoreGraphics.CGPoint(53.8f, 83.3f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(52.5f, 85.32f), new CoreGraphics.CGPoint(53.8f, 84.74f), new CoreGraphics.CGPoint(53.22f, 85.32f));
            uIBezierPath10.AddLineTo(new CoreGraphics.CGPoint(24.15f, 85.32f));
            // These three curves run round the outside of the left end: from the lower bar's
            // bottom at y 85.32, out to x 19.47, and up to the upper bar's top at 76.18.
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(20.62f, 83.88f), new CoreGraphics.CGPoint(22.67f, 85.32f), new CoreGraphics.CGPoint(21.45f, 84.78f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(19.47f, 80.73f), new CoreGraphics.CGPoint(19.81f, 82.99f), new CoreGraphics.CGPoint(19.45f, 81.83f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(24.15f, 76.18f), new CoreGraphics.CGPoint(19.5f, 78.5f), new CoreGraphics.CGPoint(21.13f, 76.18f));
            uIBezierPath10.AddLineTo(new CoreGraphics.CGPoint(54.61f, 76.18f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(55.91f, 77.48f), new CoreGraphics.CGPoint(55.33f, 76.18f), new CoreGraphics.CGPoint(55.91f, 76.76f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(54.61f, 78.78f), new CoreGraphics.CGPoint(55.91f, 78.2f), new CoreGraphics.CGPoint(55.33f, 78.78f));
            uIBezierPath10.AddLineTo(new CoreGraphics.CGPoint(24.15f, 78.78f));
            // Inner side of the curl, from (24.15, 78.78) down to (22.54, 82.12). It stays about
            // 2.6 inside the outer curve, so the round end keeps the band's thickness.
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(22.07f, 80.77f), new CoreGraphics.CGPoint(22.77f, 78.78f), new CoreGraphics.CGPoint(22.08f, 79.73f));
            uIBezierPath10.AddCurveToPoint(new CoreGraphics.CGPoint(22.54f, 82.12f), new CoreGraphics.CGPoint(22.06f, 81.3f), new CoreGraphics.CGPoint(22.23f, 81.78f));
            uIBezierPath10.ClosePath();
            uIBezierPath10.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath10.Fill();


            //// UIBezierPath 11 Drawing
            var uIBezierPath11 = UIBezierPath.FromRoundedRect(new CoreGraphics.CGRect(35.55f, 12.6f, 5.3f, 17.05f), 1.2f);
            // White rounded block from x 35.55 to 40.85 and y 12.6 to 29.65, corner radius 1.2.
            // Its lower end is later covered by the block drawn from y 24.9, and dark bands
            // centred near x 35.6 and 40.93 are laid along its sides.
            color0.SetFill();
            uIBezierPath11.Fill();


            //// UIBezierPath 12 Drawing
            var uIBezierPath12 = new UIBezierPath();
            // White horizontal bar, x 23.4 to 53.03 and y 10.95 to 14.86, with 1.3-radius corners
            // built from the same quarter curves. Both ends are later painted over by the rounded
            // blocks on either side, so only its middle stays visible.
            uIBezierPath12.MoveTo(new CoreGraphics.CGPoint(51.73f, 10.95f));
            uIBezierPath12.AddCurveToPoint(new CoreGraphics.CGPoint(53.03f, 12.25f), new CoreGraphics.CGPoint(52.45f, 10.95f), new CoreGraphics.CGPoint(53.03f, 11.53f));
            uIBezierPath12.AddLineTo(new CoreGraphics.CGPoint(53.03f, 13.56f));
            uIBezierPath12.AddCurveToPoint(new CoreGraphics.CGPoint(51.73f, 14.86f), new CoreGraphics.CGPoint(53.03f, 14.28f), new CoreGraphics.CGPoint(52.45f, 14.86f));
            uIBezierPath12.AddLineTo(new CoreGraphics.CGPoint(24.7f, 14.86f));
            uIBezierPath12.AddCurveToPoint(new CoreGraphics.CGPoint(23.4f, 13.56f), new CoreGraphics.CGPoint(23.98f, 14.86f), new CoreGraphics.CGPoint(23.4f, 14.28f));
            uIBezierPath12.AddLineTo(new CoreGraphics.CGPoint(23.4f, 12.25f));
            uIBezierPath12.AddCurveToPoint(new CoreGraphics.CGPoint(24.7f, 10.95f), new CoreGraphics.CGPoint(23.4f, 11.53f), new CoreGraphics.CGPoint(23.98f, 10.95f));
            uIBezierPath12.AddLineTo(new CoreGraphics.CGPoint(51.73f, 10.95f));
            uIBezierPath12.ClosePath();

            color0.SetFill();
            uIBezierPath12.Fill();


            //// UIBezierPath 13 Drawing
            var uIBezierPath13 = new UIBezierPath();
            // Short vertical capsule, x 39.63 to 42.23 and y 15.38 to 22.77, centred on x 40.93.
            // It lies along the right edge of the white block at 40.85.
            uIBezierPath13.MoveTo(new CoreGraphics.CGPoint(40.93f, 15.38f));
            uIBezierPath13.AddCurveToPoint(new CoreGraphics.CGPoint(42.23f, 16.68f), new CoreGraphics.CGPoint(41.64f, 15.38f), new CoreGraphics.CGPoint(42.23f, 15.96f));
            uIBezierPath13.AddLineTo(new CoreGraphics.CGPoint(42.23f, 21.47f));
            uIBezierPath13.AddCurveToPoint(new CoreGraphics.CGPoint(40.93f, 22.77f), new CoreGraphics.CGPoint(42.23f, 22.19f), new CoreGraphics.CGPoint(41.64f, 22.77f));
            uIBezierPath13.AddCurveToPoint(new CoreGraphics.CGPoint(39.63f, 21.47f), new CoreGraphics.CGPoint(40.21f, 22.77f), new CoreGraphics.CGPoint(39.63f, 22.19f));
            uIBezierPath13.AddLineTo(new CoreGraphics.CGPoint(39.63f, 16.68f));
            uIBezierPath13.AddCurveToPoint(new CoreGraphics.CGPoint(40.93f, 15.38f), new CoreGraphics.CGPoint(39.63f, 15.96f), new CoreGraphics.CGPoint(40.21f, 15.38f));
            uIBezierPath13.ClosePath();
            uIBezierPath13.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath13.Fill();


            //// UIBezierPath 14 Drawing
            var uIBezierPath14 = new UIBezierPath();
            // Horizontal capsule along the white bar's top edge: y 9.65 to 12.25 is centred on
            // 10.95, the bar's top. It runs from x 26.38 to 47.61. Its caps fall under the ring
            // outlines drawn later, which reach x 28.61 on the left and start at 45.5 on the
            // right.
            uIBezierPath14.MoveTo(new CoreGraphics.CGPoint(47.61f, 10.95f));
            uIBezierPath14.AddCurveToPoint(new CoreGraphics.CGPoint(46.31f, 12.25f), new CoreGraphics.CGPoint(47.61f, 11.67f), new CoreGraphics.CGPoint(47.03f, 12.25f));
            uIBezierPath14.AddLineTo(new CoreGraphics.CGPoint(27.68f, 12.25f));
            uIBezierPath14.AddCurveToPoint(new CoreGraphics.CGPoint(26.38f, 10.95f), new CoreGraphics.CGPoint(26.96f, 12.25f), new CoreGraphics.CGPoint(26.38f, 11.67f));
            uIBezierPath14.AddCurveToPoint(new CoreGraphics.CGPoint(27.68f, 9.65f), new CoreGraphics.CGPoint(26.38f, 10.23f), new CoreGraphics.CGPoint(26.96f, 9.65f));
            uIBezierPath14.AddLineTo(new CoreGraphics.CGPoint(46.31f, 9.65f));
            uIBezierPath14.AddCurveToPoint(new CoreGraphics.CGPoint(47.61f, 10.95f), new CoreGraphics.CGPoint(47.03f, 9.65f), new CoreGraphics.CGPoint(47.61f, 10.23f));
            uIBezierPath14.ClosePath();
            uIBezierPath14.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath14.Fill();


            //// UIBezierPath 15 Drawing
            var uIBezierPath15 = new UIBezierPath();
            // The same construction along the bar's lower edge, centred on y 15.09 against the
            // bar's bottom at 14.86. Its left cap is hidden under the left ring, which reaches x
            // 28.61. Its right end stops at x 45.06, just short of the right ring's outer edge at
            // 45.5, so that cap remains visible.
            uIBezierPath15.MoveTo(new CoreGraphics.CGPoint(45.06f, 15.09f));
            uIBezierPath15.AddCurveToPoint(new CoreGraphics.CGPoint(43.76f, 16.39f), new CoreGraphics.CGPoint(45.06f, 15.8f), new CoreGraphics.CGPoint(44.48f, 16.39f));
            uIBezierPath15.AddLineTo(new CoreGraphics.CGPoint(27.68f, 16.39f));
            uIBezierPath15.AddCurveToPoint(new CoreGraphics.CGPoint(26.38f, 15.09f), new CoreGraphics.CGPoint(26.96f, 16.39f), new CoreGraphics.CGPoint(26.38f, 15.8f));
            uIBezierPath15.AddCurveToPoint(new CoreGraphics.CGPoint(27.68f, 13.79f), new CoreGraphics.CGPoint(26.38f, 14.37f), new CoreGraphics.CGPoint(26.96f, 13.79f));
            uIBezierPath15.AddLineTo(new CoreGraphics.CGPoint(43.76f, 13.79f));
            uIBezierPath15.AddCurveToPoint(new CoreGraphics.CGPoint(45.06f, 15.09f), new CoreGraphics.CGPoint(44.48f, 13.79f), new CoreGraphics.CGPoint(45.06f, 14.37f));
            uIBezierPath15.ClosePath();
            uIBezierPath15.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath15.Fill();


            //// UIBezierPath 16 Drawing
            var uIBezierPath16 = UIBezierPath.FromRoundedRect(new CoreGraphics.CGRect(34.3f, 14.35f, 2.6f, 10.7f), 1.2f);
            // Dark band on the white block's left edge, x 34.3 to 36.9 and y 14.35 to 25.05. It is
            // made with FromRoundedRect at radius 1.2 rather than hand-built 1.3 caps. On a
            // 2.6-wide rectangle this leaves a 0.2-unit flat at each end instead of a full
            // half-round.
            color2.SetFill();
            uIBezierPath16.Fill();


            //// UIBezierPath 17 Drawing
            var uIBezierPath17 = UIBezierPath.FromRoundedRect(new CoreGraphics.CGRect(47.1f, 8.72f, 19, 8), 1.2f);
            // Base fill of the right-hand block, 19 by 8 from (47.1, 8.72), painted over the right
            // ends of the white bar and the top capsule. The ring drawn for it later has its inner
            // edges at x 48.1 and 65.22. The fill reaches past both, so no background shows
            // between fill and outline.
            color3.SetFill();
            uIBezierPath17.Fill();


            //// UIBezierPath 18 Drawing
            var uIBezierPath18 = new UIBezierPath();
            // Base fill of the left-hand block, x 7.9 to 26.89 and y 9.06 to 17.04, built by hand
            // with 1.3 corners. It lies across the width of the ring drawn for it later (outer x
            // 6.3 to 28.61, inner 8.9 to 26.01), so its edges end up hidden under that ring.
            uIBezierPath18.MoveTo(new CoreGraphics.CGPoint(25.59f, 9.06f));
            uIBezierPath18.AddCurveToPoint(new CoreGraphics.CGPoint(26.89f, 10.36f), new CoreGraphics.CGPoint(26.3f, 9.06f), new CoreGraphics.CGPoint(26.89f, 9.65f));
            uIBezierPath18.AddLineTo(new CoreGraphics.CGPoint(26.89f, 15.74f));
            uIBezierPath18.AddCurveToPoint(new CoreGraphics.CGPoint(25.59f, 17.04f), new CoreGraphics.CGPoint(26.89f, 16.46f), new CoreGraphics.CGPoint(26.3f, 17.04f));
            uIBezierPath18.AddLineTo(new CoreGraphics.CGPoint(9.2f, 17.04f));
            uIBezierPath18.AddCurveToPoint(new CoreGraphics.CGPoint(7.9f, 15.74f), new CoreGraphics.CGPoint(8.48f, 17.04f), new CoreGraphics.CGPoint(7.9f, 16.46f));
            uIBezierPath18.AddLineTo(new CoreGraphics.CGPoint(7.9f, 10.36f));
            uIBezierPath18.AddCurveToPoint(new CoreGraphics.CGPoint(9.2f, 9.06f), new CoreGraphics.CGPoint(7.9f, 9.65f), new CoreGraphics.CGPoint(8.48f, 9.06f));
            uIBezierPath18.AddLineTo(new CoreGraphics.CGPoint(25.59f, 9.06f));
            uIBezierPath18.ClosePath();

            color3.SetFill();
            uIBezierPath18.Fill();


            //// UIBezierPath 19 Drawing
            var uIBezierPath19 = new UIBezierPath();
            // Shading for the left block. It has a curved top edge near y 13.4, and its other
            // sides run to x 7.74 and 27.01 and down to y 16.24, a little past the block. After
            // the ring covers everything outside its inner edge at y 15.45, the visible shading is
            // a band about 2 units tall, from roughly y 13.4 to 15.45.
            uIBezierPath19.MoveTo(new CoreGraphics.CGPoint(10.29f, 13.37f));
            uIBezierPath19.AddCurveToPoint(new CoreGraphics.CGPoint(9.18f, 10.02f), new CoreGraphics.CGPoint(8.76f, 13.31f), new CoreGraphics.CGPoint(8.91f, 11.11f));
            uIBezierPath19.AddLineTo(new CoreGraphics.CGPoint(7.74f, 9.66f));
            uIBezierPath19.AddLineTo(new CoreGraphics.CGPoint(8.06f, 16.24f));
            uIBezierPath19.AddLineTo(new CoreGraphics.CGPoint(26.73f, 16.24f));
            uIBezierPath19.AddLineTo(new CoreGraphics.CGPoint(27.01f, 13.57f));
            uIBezierPath19.AddCurveToPoint(new CoreGraphics.CGPoint(10.29f, 13.37f), new CoreGraphics.CGPoint(22.07f, 13.53f), new CoreGraphics.CGPoint(11.82f, 13.44f));
            uIBezierPath19.ClosePath();

            color4.SetFill();
            uIBezierPath19.Fill();


            //// UIBezierPath 20 Drawing
            var uIBezierPath20 = new UIBezierPath();
            // The same shading shape moved to the right-hand block: every point is shifted by
            // about 39.89 in x and −0.33 in y. For example, (10.29, 13.37) becomes (50.18, 13.04).
            // Editing one shading shape without the other makes the two blocks differ.
            uIBezierPath20.MoveTo(new CoreGraphics.CGPoint(50.18f, 13.04f));
            uIBezierPath20.AddCurveToPoint(new CoreGraphics.CGPoint(49.06f, 9.69f), new CoreGraphics.CGPoint(48.65f, 12.98f), new CoreGraphics.CGPoint(48.8f, 10.78f));
            uIBezierPath20.AddLineTo(new CoreGraphics.CGPoint(47.63f, 9.33f));
            uIBezierPath20.AddLineTo(new CoreGraphics.CGPoint(47.95f, 15.91f));
            uIBezierPath20.AddLineTo(new CoreGraphics.CGPoint(66.61f, 15.91f));
            uIBezierPath20.AddLineTo(new CoreGraphics.CGPoint(66.89f, 13.24f));
            uIBezierPath20.AddCurveToPoint(new CoreGraphics.CGPoint(50.18f, 13.04f), new CoreGraphics.CGPoint(61.96f, 13.2f), new CoreGraphics.CGPoint(51.71f, 13.11f));
            uIBezierPath20.ClosePath();

            color4.SetFill();
            uIBezierPath20.Fill();


            //// UIBezierPath 21 Drawing
            var uIBezierPath21 = new UIBezierPath();
            // Ring outlining the right-hand block, built as two contours in one path. The outer
            // one is a rounded rectangle, x 45.5 to 67.82 and y 7.06 to 17.69, with corner radius
            // 3.9. The inner one is x 48.1 to 65.22 and y 9.66 to 15.09, with radius 1.3.
            uIBezierPath21.MoveTo(new CoreGraphics.CGPoint(67.82f, 10.96f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(67.82f, 13.79f));
            // Outer corners use handles 2.15 long on a radius of 3.9 (15.94 − 13.79 = 2.15), the
            // same 0.55 ratio as the small corners.
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(63.92f, 17.69f), new CoreGraphics.CGPoint(67.82f, 15.94f), new CoreGraphics.CGPoint(66.07f, 17.69f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(49.4f, 17.69f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(45.5f, 13.79f), new CoreGraphics.CGPoint(47.25f, 17.69f), new CoreGraphics.CGPoint(45.5f, 15.94f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(45.5f, 10.96f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(49.4f, 7.06f), new CoreGraphics.CGPoint(45.5f, 8.81f), new CoreGraphics.CGPoint(47.25f, 7.06f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(63.92f, 7.06f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(67.82f, 10.96f), new CoreGraphics.CGPoint(66.07f, 7.06f), new CoreGraphics.CGPoint(67.82f, 8.81f));
            uIBezierPath21.ClosePath();
            // Starting a second contour here is what makes the hole: under the even-odd rule,
            // points inside both contours are crossed twice and left unpainted. The inset is 2.6
            // on every side, and the corner radii differ by the same amount (3.9 − 2.6 = 1.3), so
            // the ring stays an even 2.6 thick all the way round.
            uIBezierPath21.MoveTo(new CoreGraphics.CGPoint(65.22f, 10.96f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(63.92f, 9.66f), new CoreGraphics.CGPoint(65.22f, 10.24f), new CoreGraphics.CGPoint(64.63f, 9.66f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(49.4f, 9.66f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(48.1f, 10.96f), new CoreGraphics.CGPoint(48.69f, 9.66f), new CoreGraphics.CGPoint(48.1f, 10.24f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(48.1f, 13.79f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(49.4f, 15.09f), new CoreGraphics.CGPoint(48.1f, 14.5f), new CoreGraphics.CGPoint(48.69f, 15.09f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(63.92f, 15.09f));
            uIBezierPath21.AddCurveToPoint(new CoreGraphics.CGPoint(65.22f, 13.79f), new CoreGraphics.CGPoint(64.63f, 15.09f), new CoreGraphics.CGPoint(65.22f, 14.5f));
            uIBezierPath21.AddLineTo(new CoreGraphics.CGPoint(65.22f, 10.96f));
            uIBezierPath21.ClosePath();
            // Even-odd leaves the inner rectangle empty whichever way each contour is traced. Here
            // the inner contour also runs opposite to the outer one, so nonzero winding would give
            // the same hole.
            uIBezierPath21.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath21.Fill();


            //// UIBezierPath 22 Drawing
            var uIBezierPath22 = new UIBezierPath();
            // Ring for the left-hand block, built like the right-hand ring: outer x 6.3 to 28.61
            // and y 7.42 to 18.05, inner x 8.9 to 26.01 and y 10.02 to 15.45. It is the right-hand
            // ring shifted by −39.21 in x and +0.36 in y; for example, (67.82, 10.96) corresponds
            // to (28.61, 11.32).
            uIBezierPath22.MoveTo(new CoreGraphics.CGPoint(28.61f, 11.32f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(28.61f, 14.15f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(24.71f, 18.05f), new CoreGraphics.CGPoint(28.61f, 16.3f), new CoreGraphics.CGPoint(26.86f, 18.05f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(10.2f, 18.05f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(6.3f, 14.15f), new CoreGraphics.CGPoint(8.04f, 18.05f), new CoreGraphics.CGPoint(6.3f, 16.3f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(6.3f, 11.32f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(10.2f, 7.42f), new CoreGraphics.CGPoint(6.3f, 9.17f), new CoreGraphics.CGPoint(8.04f, 7.42f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(24.71f, 7.42f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(28.61f, 11.32f), new CoreGraphics.CGPoint(26.86f, 7.42f), new CoreGraphics.CGPoint(28.61f, 9.17f));
            uIBezierPath22.ClosePath();
            // Second contour, the hole, inset 2.6 on every side with 1.3-radius corners, the same
            // as in the right-hand ring.
            uIBezierPath22.MoveTo(new CoreGraphics.CGPoint(26.01f, 11.32f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(24.71f, 10.02f), new CoreGraphics.CGPoint(26.01f, 10.6f), new CoreGraphics.CGPoint(25.43f, 10.02f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(10.2f, 10.02f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(8.9f, 11.32f), new CoreGraphics.CGPoint(9.48f, 10.02f), new CoreGraphics.CGPoint(8.9f, 10.6f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(8.9f, 14.15f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(10.2f, 15.45f), new CoreGraphics.CGPoint(8.9f, 14.86f), new CoreGraphics.CGPoint(9.48f, 15.45f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(24.71f, 15.45f));
            uIBezierPath22.AddCurveToPoint(new CoreGraphics.CGPoint(26.01f, 14.15f), new CoreGraphics.CGPoint(25.43f, 15.45f), new CoreGraphics.CGPoint(26.01f, 14.86f));
            uIBezierPath22.AddLineTo(new CoreGraphics.CGPoint(26.01f, 11.32f));
            uIBezierPath22.ClosePath();
            uIBezierPath22.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath22.Fill();


            //// UIBezierPath 23 Drawing
            var uIBezierPath23 = new UIBezierPath();
            // Base fill of the block at the top of the white column, x 26.73 to 48.34 and y 24.9
            // to 33.72. It paints over the bottom of the white rounded block, which runs to y
            // 29.65. The ring drawn two paths later covers its edges.
            uIBezierPath23.MoveTo(new CoreGraphics.CGPoint(47.04f, 24.9f));
            uIBezierPath23.AddCurveToPoint(new CoreGraphics.CGPoint(48.34f, 26.2f), new CoreGraphics.CGPoint(47.76f, 24.9f), new CoreGraphics.CGPoint(48.34f, 25.48f));
            uIBezierPath23.AddLineTo(new CoreGraphics.CGPoint(48.34f, 32.42f));
            uIBezierPath23.AddCurveToPoint(new CoreGraphics.CGPoint(47.04f, 33.72f), new CoreGraphics.CGPoint(48.34f, 33.14f), new CoreGraphics.CGPoint(47.76f, 33.72f));
            uIBezierPath23.AddLineTo(new CoreGraphics.CGPoint(28.03f, 33.72f));
            uIBezierPath23.AddCurveToPoint(new CoreGraphics.CGPoint(26.73f, 32.42f), new CoreGraphics.CGPoint(27.31f, 33.72f), new CoreGraphics.CGPoint(26.73f, 33.14f));
            uIBezierPath23.AddLineTo(new CoreGraphics.CGPoint(26.73f, 26.2f));
            uIBezierPath23.AddCurveToPoint(new CoreGraphics.CGPoint(28.03f, 24.9f), new CoreGraphics.CGPoint(26.73f, 25.48f), new CoreGraphics.CGPoint(27.31f, 24.9f));
            uIBezierPath23.AddLineTo(new CoreGraphics.CGPoint(47.04f, 24.9f));
            uIBezierPath23.ClosePath();

            color3.SetFill();
            uIBezierPath23.Fill();


            //// UIBezierPath 24 Drawing
            var uIBezierPath24 = new UIBezierPath();
            // Shading for that block. Its upper edge curves near y 29.8, and its sides run out to
            // x 27.36 and 48.34 and down to y 33.2. The ring drawn next hides everything outside
            // its hole (x 28.03 to 47.04, y 26.2 to 32.42), leaving a visible shaded band from
            // about y 29.8 to 32.42.
            uIBezierPath24.MoveTo(new CoreGraphics.CGPoint(30.14f, 29.77f));
            uIBezierPath24.AddCurveToPoint(new CoreGraphics.CGPoint(28.93f, 25.77f), new CoreGraphics.CGPoint(28.48f, 29.69f), new CoreGraphics.CGPoint(28.64f, 27.07f));
            uIBezierPath24.AddLineTo(new CoreGraphics.CGPoint(27.36f, 25.34f));
            uIBezierPath24.AddLineTo(new CoreGraphics.CGPoint(27.71f, 33.2f));
            uIBezierPath24.AddLineTo(new CoreGraphics.CGPoint(48.04f, 33.2f));
            uIBezierPath24.AddLineTo(new CoreGraphics.CGPoint(48.34f, 30));
            uIBezierPath24.AddCurveToPoint(new CoreGraphics.CGPoint(30.14f, 29.77f), new CoreGraphics.CGPoint(42.97f, 29.96f), new CoreGraphics.CGPoint(31.81f, 29.84f));
            uIBezierPath24.ClosePath();

            color4.SetFill();
            uIBezierPath24.Fill();


            //// UIBezierPath 25 Drawing
            var uIBezierPath25 = new UIBezierPath();
            // Ring for the block: an outer rounded rectangle, x 25.43 to 49.64 and y 23.6 to
            // 35.02, with radius 2.6. Its bottom edge at 35.02 lies over the top of the white
            // rectangle (33.82) and the upper ends of its edge bands, so the join between block
            // and column is hidden under it.
            uIBezierPath25.MoveTo(new CoreGraphics.CGPoint(47.04f, 23.6f));
            uIBezierPath25.AddCurveToPoint(new CoreGraphics.CGPoint(49.64f, 26.2f), new CoreGraphics.CGPoint(48.48f, 23.6f), new CoreGraphics.CGPoint(49.64f, 24.76f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(49.64f, 32.42f));
            uIBezierPath25.AddCurveToPoint(new CoreGraphics.CGPoint(47.04f, 35.02f), new CoreGraphics.CGPoint(49.64f, 33.86f), new CoreGraphics.CGPoint(48.48f, 35.02f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(28.03f, 35.02f));
            uIBezierPath25.AddCurveToPoint(new CoreGraphics.CGPoint(25.43f, 32.42f), new CoreGraphics.CGPoint(26.59f, 35.02f), new CoreGraphics.CGPoint(25.43f, 33.86f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(25.43f, 26.2f));
            uIBezierPath25.AddCurveToPoint(new CoreGraphics.CGPoint(28.03f, 23.6f), new CoreGraphics.CGPoint(25.43f, 24.76f), new CoreGraphics.CGPoint(26.59f, 23.6f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(47.04f, 23.6f));
            uIBezierPath25.ClosePath();
            // Inner contour with square corners, inset 2.6 on every side (25.43 + 2.6 = 28.03,
            // 49.64 − 2.6 = 47.04). The outer corner arcs are centred exactly on these inner
            // corners, for example at (28.03, 26.2), so the ring stays 2.6 thick at the corners
            // too.
            uIBezierPath25.MoveTo(new CoreGraphics.CGPoint(47.04f, 32.42f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(47.04f, 26.2f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(28.03f, 26.2f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(28.03f, 32.42f));
            uIBezierPath25.AddLineTo(new CoreGraphics.CGPoint(47.04f, 32.42f));
            uIBezierPath25.ClosePath();
            uIBezierPath25.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath25.Fill();


            //// UIBezierPath 26 Drawing
            var uIBezierPath26 = new UIBezierPath();
            // Base fill of the large shape at the lower right, a single closed outline. It starts
            // at its top near (80.61, 66.4) and runs down the left side to about (48.56, 103.56).
            // It then follows a wavy bottom near y 110 and returns up the right side through
            // (120.68, 101.4) and (104.67, 73.52). The thick outline drawn two paths later covers
            // its whole edge.
            uIBezierPath26.MoveTo(new CoreGraphics.CGPoint(80.61f, 66.4f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(55.14f, 91.84f), new CoreGraphics.CGPoint(60.49f, 68.5f), new CoreGraphics.CGPoint(55.24f, 84.24f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(48.56f, 103.56f), new CoreGraphics.CGPoint(55.14f, 100.48f), new CoreGraphics.CGPoint(53.37f, 98.63f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(53.37f, 110.81f), new CoreGraphics.CGPoint(43.76f, 108.5f), new CoreGraphics.CGPoint(51.6f, 110.44f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(69.72f, 109.57f), new CoreGraphics.CGPoint(58.5f, 111.89f), new CoreGraphics.CGPoint(65.23f, 109.57f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(91.83f, 110.81f), new CoreGraphics.CGPoint(75.97f, 109.57f), new CoreGraphics.CGPoint(87.79f, 113.17f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(112.66f, 110.35f), new CoreGraphics.CGPoint(96.32f, 108.19f), new CoreGraphics.CGPoint(109.3f, 109.73f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(120.68f, 101.4f), new CoreGraphics.CGPoint(116.03f, 110.96f), new CoreGraphics.CGPoint(126.12f, 108.19f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(116.21f, 97.26f), new CoreGraphics.CGPoint(119.83f, 100.35f), new CoreGraphics.CGPoint(114.95f, 101.29f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(104.67f, 73.52f), new CoreGraphics.CGPoint(120.18f, 84.56f), new CoreGraphics.CGPoint(105.95f, 73.52f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(90.41f, 67.51f), new CoreGraphics.CGPoint(96.34f, 68.12f), new CoreGraphics.CGPoint(94.28f, 68.47f));
            uIBezierPath26.AddCurveToPoint(new CoreGraphics.CGPoint(80.61f, 66.4f), new CoreGraphics.CGPoint(87.12f, 66.69f), new CoreGraphics.CGPoint(83.18f, 66.45f));
            uIBezierPath26.ClosePath();

            color3.SetFill();
            uIBezierPath26.Fill();


            //// UIBezierPath 27 Drawing
            var uIBezierPath27 = new UIBezierPath();
            // Shading for the large shape. Straight segments run along the lower and left rim from
            // (55.86, 85.12) round to (116.91, 110.18), just outside the outline's inner edge so
            // that the outline trims them. The curved upper edge comes back through (93.76,
            // 104.63) and (67.23, 102.31) to (67.23, 83.43).
            uIBezierPath27.MoveTo(new CoreGraphics.CGPoint(67.23f, 83.43f));
            uIBezierPath27.AddCurveToPoint(new CoreGraphics.CGPoint(73.24f, 68.63f), new CoreGraphics.CGPoint(66.08f, 79.6f), new CoreGraphics.CGPoint(66.75f, 74.18f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(62.67f, 74.18f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(55.86f, 85.12f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(54.49f, 98.07f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(48.4f, 103.47f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(47.52f, 107.94f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(55.86f, 111.18f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(67.23f, 109.72f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(75.25f, 110.18f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(86.7f, 112.03f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(93.76f, 110.18f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(103.77f, 109.72f));
            uIBezierPath27.AddLineTo(new CoreGraphics.CGPoint(116.91f, 110.18f));
            uIBezierPath27.AddCurveToPoint(new CoreGraphics.CGPoint(93.76f, 104.63f), new CoreGraphics.CGPoint(116.91f, 105.71f), new CoreGraphics.CGPoint(104.2f, 101.91f));
            uIBezierPath27.AddCurveToPoint(new CoreGraphics.CGPoint(67.23f, 102.31f), new CoreGraphics.CGPoint(80.69f, 108.02f), new CoreGraphics.CGPoint(75.17f, 101.7f));
            uIBezierPath27.AddCurveToPoint(new CoreGraphics.CGPoint(67.23f, 83.43f), new CoreGraphics.CGPoint(59.3f, 102.93f), new CoreGraphics.CGPoint(68.68f, 88.21f));
            uIBezierPath27.ClosePath();

            color4.SetFill();
            uIBezierPath27.Fill();


            //// UIBezierPath 28 Drawing
            var uIBezierPath28 = new UIBezierPath();
            // Thick outline of the large shape, traced as one contour. It runs along the outer
            // side of the top from (79.61, 65.13) to a round cap at (96.11, 68.47), then along the
            // inner side down the left, across the bottom and up the right. It turns at a second
            // cap near (100.63, 70.46) and returns along the outer side to the start. The band is
            // open at the top right, between about x 96 and 101.
            uIBezierPath28.MoveTo(new CoreGraphics.CGPoint(79.61f, 65.13f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(79.67f, 65.13f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(95.27f, 66.84f), new CoreGraphics.CGPoint(86.27f, 65.13f), new CoreGraphics.CGPoint(90.58f, 65.33f));
            // First round cap, at the band's top end: from (95.27, 66.84) round to (94.48, 69.31).
            // From here the contour follows the band's inner edge.
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(96.11f, 68.47f), new CoreGraphics.CGPoint(95.96f, 67.06f), new CoreGraphics.CGPoint(96.33f, 67.79f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(94.48f, 69.31f), new CoreGraphics.CGPoint(95.89f, 69.16f), new CoreGraphics.CGPoint(95.16f, 69.53f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(79.74f, 67.73f), new CoreGraphics.CGPoint(90.22f, 67.94f), new CoreGraphics.CGPoint(86.28f, 67.73f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(60.96f, 77.82f), new CoreGraphics.CGPoint(70.09f, 68.75f), new CoreGraphics.CGPoint(64.34f, 73f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(56.44f, 91.86f), new CoreGraphics.CGPoint(57.54f, 82.69f), new CoreGraphics.CGPoint(56.49f, 88.25f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(54.65f, 99.93f), new CoreGraphics.CGPoint(56.43f, 96.17f), new CoreGraphics.CGPoint(56.02f, 98.31f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(52.65f, 101.72f), new CoreGraphics.CGPoint(54.08f, 100.61f), new CoreGraphics.CGPoint(53.36f, 101.16f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(52.42f, 101.89f), new CoreGraphics.CGPoint(52.57f, 101.78f), new CoreGraphics.CGPoint(52.49f, 101.84f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(49.5f, 104.47f), new CoreGraphics.CGPoint(51.6f, 102.54f), new CoreGraphics.CGPoint(50.64f, 103.3f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(48.33f, 106.6f), new CoreGraphics.CGPoint(48.42f, 105.58f), new CoreGraphics.CGPoint(48.3f, 106.26f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(49.27f, 107.85f), new CoreGraphics.CGPoint(48.37f, 106.95f), new CoreGraphics.CGPoint(48.61f, 107.38f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(53.64f, 109.54f), new CoreGraphics.CGPoint(50.6f, 108.82f), new CoreGraphics.CGPoint(52.75f, 109.36f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(61.59f, 109.32f), new CoreGraphics.CGPoint(55.95f, 110.03f), new CoreGraphics.CGPoint(58.71f, 109.76f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(63.5f, 109.01f), new CoreGraphics.CGPoint(62.22f, 109.22f), new CoreGraphics.CGPoint(62.86f, 109.11f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(69.72f, 108.28f), new CoreGraphics.CGPoint(65.68f, 108.65f), new CoreGraphics.CGPoint(67.88f, 108.28f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(75.06f, 108.92f), new CoreGraphics.CGPoint(71.41f, 108.28f), new CoreGraphics.CGPoint(73.23f, 108.56f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(77.35f, 109.38f), new CoreGraphics.CGPoint(75.83f, 109.06f), new CoreGraphics.CGPoint(76.59f, 109.22f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(80.7f, 110.03f), new CoreGraphics.CGPoint(78.45f, 109.6f), new CoreGraphics.CGPoint(79.55f, 109.83f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(91.33f, 109.62f), new CoreGraphics.CGPoint(84.53f, 110.71f), new CoreGraphics.CGPoint(88.17f, 110.95f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(96.52f, 108.5f), new CoreGraphics.CGPoint(92.71f, 109.03f), new CoreGraphics.CGPoint(94.56f, 108.69f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(102.81f, 108.29f), new CoreGraphics.CGPoint(98.49f, 108.31f), new CoreGraphics.CGPoint(100.69f, 108.26f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(112.9f, 109.07f), new CoreGraphics.CGPoint(107.04f, 108.35f), new CoreGraphics.CGPoint(111.12f, 108.75f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(116.46f, 108.86f), new CoreGraphics.CGPoint(113.9f, 109.26f), new CoreGraphics.CGPoint(115.18f, 109.18f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(119.66f, 107.36f), new CoreGraphics.CGPoint(117.73f, 108.54f), new CoreGraphics.CGPoint(118.89f, 108));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(120.64f, 105.64f), new CoreGraphics.CGPoint(120.45f, 106.72f), new CoreGraphics.CGPoint(120.69f, 106.12f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(118.51f, 103.08f), new CoreGraphics.CGPoint(120.59f, 105.11f), new CoreGraphics.CGPoint(120.17f, 104.22f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(118.17f, 102.91f), new CoreGraphics.CGPoint(118.45f, 103.04f), new CoreGraphics.CGPoint(118.36f, 102.98f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(117.91f, 102.79f), new CoreGraphics.CGPoint(118.09f, 102.87f), new CoreGraphics.CGPoint(118.01f, 102.83f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(117.88f, 102.78f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(117.52f, 102.63f), new CoreGraphics.CGPoint(117.77f, 102.74f), new CoreGraphics.CGPoint(117.65f, 102.69f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(115.77f, 101.44f), new CoreGraphics.CGPoint(117.01f, 102.4f), new CoreGraphics.CGPoint(116.35f, 102.06f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(114.6f, 94.61f), new CoreGraphics.CGPoint(114.57f, 100.14f), new CoreGraphics.CGPoint(114.1f, 98.06f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(101.18f, 72.22f), new CoreGraphics.CGPoint(115.22f, 90.34f), new CoreGraphics.CGPoint(113.48f, 78.67f));
            // Second round cap, at the other side of the opening, from (100.63, 70.46) to (102.39,
            // 69.91). From here the contour follows the outer edge back down the right side.
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(100.63f, 70.46f), new CoreGraphics.CGPoint(100.54f, 71.88f), new CoreGraphics.CGPoint(100.3f, 71.1f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(102.39f, 69.91f), new CoreGraphics.CGPoint(100.97f, 69.83f), new CoreGraphics.CGPoint(101.75f, 69.58f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(117.18f, 94.98f), new CoreGraphics.CGPoint(115.86f, 76.98f), new CoreGraphics.CGPoint(117.92f, 89.86f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(117.68f, 99.67f), new CoreGraphics.CGPoint(116.72f, 98.16f), new CoreGraphics.CGPoint(117.28f, 99.25f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(118.57f, 100.25f), new CoreGraphics.CGPoint(117.9f, 99.91f), new CoreGraphics.CGPoint(118.18f, 100.08f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(118.88f, 100.38f), new CoreGraphics.CGPoint(118.67f, 100.29f), new CoreGraphics.CGPoint(118.77f, 100.33f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(118.91f, 100.39f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(119.21f, 100.52f), new CoreGraphics.CGPoint(119f, 100.43f), new CoreGraphics.CGPoint(119.11f, 100.48f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(119.98f, 100.93f), new CoreGraphics.CGPoint(119.44f, 100.62f), new CoreGraphics.CGPoint(119.72f, 100.75f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(123.23f, 105.39f), new CoreGraphics.CGPoint(121.91f, 102.26f), new CoreGraphics.CGPoint(123.07f, 103.75f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(121.31f, 109.37f), new CoreGraphics.CGPoint(123.39f, 107.07f), new CoreGraphics.CGPoint(122.46f, 108.43f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(117.09f, 111.38f), new CoreGraphics.CGPoint(120.17f, 110.31f), new CoreGraphics.CGPoint(118.63f, 110.99f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(112.43f, 111.63f), new CoreGraphics.CGPoint(115.55f, 111.77f), new CoreGraphics.CGPoint(113.89f, 111.9f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(102.77f, 110.89f), new CoreGraphics.CGPoint(110.84f, 111.34f), new CoreGraphics.CGPoint(106.91f, 110.95f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(96.77f, 111.09f), new CoreGraphics.CGPoint(100.71f, 110.86f), new CoreGraphics.CGPoint(98.62f, 110.91f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(92.34f, 112.01f), new CoreGraphics.CGPoint(94.89f, 111.28f), new CoreGraphics.CGPoint(93.36f, 111.58f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(80.25f, 112.59f), new CoreGraphics.CGPoint(88.44f, 113.66f), new CoreGraphics.CGPoint(84.15f, 113.28f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(76.74f, 111.91f), new CoreGraphics.CGPoint(79.09f, 112.39f), new CoreGraphics.CGPoint(77.89f, 112.14f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(74.57f, 111.47f), new CoreGraphics.CGPoint(75.99f, 111.75f), new CoreGraphics.CGPoint(75.26f, 111.6f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(69.72f, 110.88f), new CoreGraphics.CGPoint(72.77f, 111.12f), new CoreGraphics.CGPoint(71.15f, 110.88f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(64.09f, 111.55f), new CoreGraphics.CGPoint(68.12f, 110.88f), new CoreGraphics.CGPoint(66.22f, 111.19f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(61.98f, 111.89f), new CoreGraphics.CGPoint(63.41f, 111.66f), new CoreGraphics.CGPoint(62.71f, 111.78f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(53.1f, 112.09f), new CoreGraphics.CGPoint(59.1f, 112.33f), new CoreGraphics.CGPoint(55.92f, 112.68f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(47.74f, 109.95f), new CoreGraphics.CGPoint(52.22f, 111.9f), new CoreGraphics.CGPoint(49.57f, 111.28f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(45.75f, 106.86f), new CoreGraphics.CGPoint(46.81f, 109.28f), new CoreGraphics.CGPoint(45.88f, 108.27f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(47.63f, 102.66f), new CoreGraphics.CGPoint(45.6f, 105.43f), new CoreGraphics.CGPoint(46.3f, 104.03f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(50.82f, 99.84f), new CoreGraphics.CGPoint(48.9f, 101.36f), new CoreGraphics.CGPoint(49.96f, 100.51f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(51, 99.7f), new CoreGraphics.CGPoint(50.88f, 99.8f), new CoreGraphics.CGPoint(50.94f, 99.75f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(52.66f, 98.26f), new CoreGraphics.CGPoint(51.78f, 99.09f), new CoreGraphics.CGPoint(52.28f, 98.71f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(53.84f, 91.85f), new CoreGraphics.CGPoint(53.37f, 97.42f), new CoreGraphics.CGPoint(53.84f, 96.16f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(53.84f, 91.83f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(53.84f, 91.83f));
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(58.83f, 76.33f), new CoreGraphics.CGPoint(53.89f, 87.84f), new CoreGraphics.CGPoint(55.04f, 81.73f));
            // Outer left side back up to the top, meeting the start at (79.61, 65.13) to close the
            // loop.
            uIBezierPath28.AddCurveToPoint(new CoreGraphics.CGPoint(79.54f, 65.13f), new CoreGraphics.CGPoint(62.66f, 70.87f), new CoreGraphics.CGPoint(69.11f, 66.22f));
            uIBezierPath28.AddLineTo(new CoreGraphics.CGPoint(79.61f, 65.13f));
            uIBezierPath28.ClosePath();
            // A single contour that does not cross itself, so the fill rule changes nothing. The
            // hollow inside comes from the contour doubling back along the inner edge, not from a
            // second contour.
            uIBezierPath28.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath28.Fill();


            //// UIBezierPath 29 Drawing
            var uIBezierPath29 = new UIBezierPath();
            // Small hooked mark in the outline's top-right opening, x 93.61 to 100.52 and y 70.54
            // to 76.2. Its rounded end, from (100.06, 72.7) to (100.52, 74.47), sits just below
            // the outline's cap at (100.63, 70.46).
            uIBezierPath29.MoveTo(new CoreGraphics.CGPoint(95.45f, 70.54f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(96.12f, 72.25f), new CoreGraphics.CGPoint(96.11f, 70.83f), new CoreGraphics.CGPoint(96.41f, 71.59f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(96.02f, 73.3f), new CoreGraphics.CGPoint(95.89f, 72.78f), new CoreGraphics.CGPoint(95.94f, 73.11f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(96.55f, 73.81f), new CoreGraphics.CGPoint(96.1f, 73.5f), new CoreGraphics.CGPoint(96.28f, 73.69f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(98.28f, 73.16f), new CoreGraphics.CGPoint(97.09f, 74.04f), new CoreGraphics.CGPoint(97.83f, 73.92f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(100.06f, 72.7f), new CoreGraphics.CGPoint(98.64f, 72.54f), new CoreGraphics.CGPoint(99.44f, 72.33f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(100.52f, 74.47f), new CoreGraphics.CGPoint(100.67f, 73.06f), new CoreGraphics.CGPoint(100.88f, 73.85f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(95.52f, 76.2f), new CoreGraphics.CGPoint(99.36f, 76.47f), new CoreGraphics.CGPoint(97.16f, 76.9f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(93.61f, 74.28f), new CoreGraphics.CGPoint(94.7f, 75.84f), new CoreGraphics.CGPoint(93.98f, 75.19f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(93.74f, 71.21f), new CoreGraphics.CGPoint(93.23f, 73.35f), new CoreGraphics.CGPoint(93.27f, 72.28f));
            uIBezierPath29.AddCurveToPoint(new CoreGraphics.CGPoint(95.45f, 70.54f), new CoreGraphics.CGPoint(94.03f, 70.55f), new CoreGraphics.CGPoint(94.79f, 70.25f));
            uIBezierPath29.ClosePath();
            uIBezierPath29.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath29.Fill();


            //// UIBezierPath 30 Drawing
            var uIBezierPath30 = new UIBezierPath();
            // A band about 2.6 wide (x 77.69 to 80.28 at y ≈ 89.7). It runs from a round end at
            // the top of the large shape near (83.5, 66.14) down to (87.76, 112.69) at its bottom
            // rim. It is drawn after the outline in the same colour, so where it crosses the rim
            // at top and bottom the joins do not show.
            uIBezierPath30.MoveTo(new CoreGraphics.CGPoint(87.76f, 112.69f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(86.21f, 111.69f), new CoreGraphics.CGPoint(87.06f, 112.84f), new CoreGraphics.CGPoint(86.36f, 112.39f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(84.94f, 107.77f), new CoreGraphics.CGPoint(85.79f, 109.84f), new CoreGraphics.CGPoint(85.44f, 108.77f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(82.84f, 104.39f), new CoreGraphics.CGPoint(84.47f, 106.82f), new CoreGraphics.CGPoint(83.85f, 105.9f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(82.57f, 103.98f), new CoreGraphics.CGPoint(82.75f, 104.26f), new CoreGraphics.CGPoint(82.66f, 104.12f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(77.69f, 89.79f), new CoreGraphics.CGPoint(80.53f, 100.94f), new CoreGraphics.CGPoint(78.21f, 96.17f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(83.5f, 66.14f), new CoreGraphics.CGPoint(77.17f, 83.4f), new CoreGraphics.CGPoint(78.45f, 75.47f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(85.26f, 65.62f), new CoreGraphics.CGPoint(83.84f, 65.51f), new CoreGraphics.CGPoint(84.63f, 65.28f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(85.79f, 67.39f), new CoreGraphics.CGPoint(85.89f, 65.97f), new CoreGraphics.CGPoint(86.13f, 66.76f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(80.28f, 89.59f), new CoreGraphics.CGPoint(80.96f, 76.32f), new CoreGraphics.CGPoint(79.81f, 83.75f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(84.73f, 102.55f), new CoreGraphics.CGPoint(80.76f, 95.44f), new CoreGraphics.CGPoint(82.88f, 99.79f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(85.03f, 103f), new CoreGraphics.CGPoint(84.83f, 102.7f), new CoreGraphics.CGPoint(84.93f, 102.85f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(87.27f, 106.62f), new CoreGraphics.CGPoint(86f, 104.45f), new CoreGraphics.CGPoint(86.71f, 105.51f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(88.75f, 111.14f), new CoreGraphics.CGPoint(87.9f, 107.89f), new CoreGraphics.CGPoint(88.31f, 109.18f));
            uIBezierPath30.AddCurveToPoint(new CoreGraphics.CGPoint(87.76f, 112.69f), new CoreGraphics.CGPoint(88.9f, 111.84f), new CoreGraphics.CGPoint(88.46f, 112.53f));
            uIBezierPath30.ClosePath();
            uIBezierPath30.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath30.Fill();


            //// UIBezierPath 31 Drawing
            var uIBezierPath31 = new UIBezierPath();
            // Curved band across the large shape, from about (63.6, 74.07) to (109.27, 81.42),
            // with round ends at both sides. It sags in the middle: at x 86 its lower edge is at y
            // 87.34 and its upper edge at 84.77, about 2.6 apart.
            uIBezierPath31.MoveTo(new CoreGraphics.CGPoint(109.27f, 81.42f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(108.94f, 83.23f), new CoreGraphics.CGPoint(109.67f, 82.01f), new CoreGraphics.CGPoint(109.53f, 82.82f));
            // The controls (103.23, 87.16) and (94.51, 88.66) pull the lower edge down to y 87.34
            // at x 86. The upper edge on the way back uses shallower controls, so the band keeps
            // an even width.
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(86, 87.34f), new CoreGraphics.CGPoint(103.23f, 87.16f), new CoreGraphics.CGPoint(94.51f, 88.66f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(63.6f, 74.07f), new CoreGraphics.CGPoint(77.46f, 86.02f), new CoreGraphics.CGPoint(68.9f, 81.82f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(63.94f, 72.27f), new CoreGraphics.CGPoint(63.2f, 73.48f), new CoreGraphics.CGPoint(63.35f, 72.67f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(65.75f, 72.61f), new CoreGraphics.CGPoint(64.53f, 71.86f), new CoreGraphics.CGPoint(65.34f, 72.02f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(86.39f, 84.77f), new CoreGraphics.CGPoint(70.54f, 79.62f), new CoreGraphics.CGPoint(78.37f, 83.53f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(107.46f, 81.08f), new CoreGraphics.CGPoint(94.43f, 86.02f), new CoreGraphics.CGPoint(102.43f, 84.55f));
            uIBezierPath31.AddCurveToPoint(new CoreGraphics.CGPoint(109.27f, 81.42f), new CoreGraphics.CGPoint(108.05f, 80.68f), new CoreGraphics.CGPoint(108.86f, 80.83f));
            uIBezierPath31.ClosePath();
            uIBezierPath31.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath31.Fill();


            //// UIBezierPath 32 Drawing
            var uIBezierPath32 = new UIBezierPath();
            // A second, lower band of the same kind, from (55.67, 84.08) to (112.77, 93.64),
            // dipping to about y 100.5 near x 84.7. It and the previous band cross the vertical
            // band drawn just before, all in the same colour, so the crossings merge.
            uIBezierPath32.MoveTo(new CoreGraphics.CGPoint(112.77f, 93.64f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(112.51f, 95.45f), new CoreGraphics.CGPoint(113.2f, 94.21f), new CoreGraphics.CGPoint(113.08f, 95.03f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(84.66f, 100.5f), new CoreGraphics.CGPoint(106.61f, 99.84f), new CoreGraphics.CGPoint(95.63f, 101.89f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(55.67f, 84.08f), new CoreGraphics.CGPoint(73.65f, 99.09f), new CoreGraphics.CGPoint(62.25f, 94.15f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(56.04f, 82.28f), new CoreGraphics.CGPoint(55.27f, 83.47f), new CoreGraphics.CGPoint(55.44f, 82.67f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(57.84f, 82.66f), new CoreGraphics.CGPoint(56.64f, 81.89f), new CoreGraphics.CGPoint(57.45f, 82.06f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(84.98f, 97.92f), new CoreGraphics.CGPoint(63.87f, 91.88f), new CoreGraphics.CGPoint(74.43f, 96.57f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(110.95f, 93.36f), new CoreGraphics.CGPoint(95.58f, 99.27f), new CoreGraphics.CGPoint(105.79f, 97.2f));
            uIBezierPath32.AddCurveToPoint(new CoreGraphics.CGPoint(112.77f, 93.64f), new CoreGraphics.CGPoint(111.52f, 92.94f), new CoreGraphics.CGPoint(112.34f, 93.06f));
            uIBezierPath32.ClosePath();
            uIBezierPath32.UsesEvenOddFillRule = true;

            color2.SetFill();
            uIBezierPath32.Fill();


            //// UIBezierPath 33 Drawing
            var uIBezierPath33 = new UIBezierPath();
            // A long curving band, about 2.6 thick, that starts at the white column. Its round end
            // near (42.68, 44.18) sits inside the opening of the C-shaped band on the column's
            // right edge. It loops right through (90.69, 37.89) and (94.67, 42.6), swings back
            // left to about x 75.67 near y 56, then heads right and down. It ends in a round cap
            // near (97, 71), in the same top-right opening as the small hooked mark.
            uIBezierPath33.MoveTo(new CoreGraphics.CGPoint(82.16f, 37.83f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(63.87f, 41.43f), new CoreGraphics.CGPoint(76.29f, 36.91f), new CoreGraphics.CGPoint(69.23f, 37.62f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(51.42f, 46.36f), new CoreGraphics.CGPoint(59.64f, 44.45f), new CoreGraphics.CGPoint(55.14f, 45.84f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(46.52f, 46.56f), new CoreGraphics.CGPoint(49.56f, 46.61f), new CoreGraphics.CGPoint(47.89f, 46.65f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(43.31f, 45.91f), new CoreGraphics.CGPoint(45.2f, 46.47f), new CoreGraphics.CGPoint(44.05f, 46.25f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(42.68f, 44.18f), new CoreGraphics.CGPoint(42.66f, 45.6f), new CoreGraphics.CGPoint(42.38f, 44.83f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(44.41f, 43.55f), new CoreGraphics.CGPoint(42.99f, 43.53f), new CoreGraphics.CGPoint(43.76f, 43.25f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(46.7f, 43.97f), new CoreGraphics.CGPoint(44.71f, 43.69f), new CoreGraphics.CGPoint(45.48f, 43.88f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(51.06f, 43.78f), new CoreGraphics.CGPoint(47.88f, 44.05f), new CoreGraphics.CGPoint(49.38f, 44.01f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(62.36f, 39.32f), new CoreGraphics.CGPoint(54.44f, 43.31f), new CoreGraphics.CGPoint(58.53f, 42.05f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(82.56f, 35.26f), new CoreGraphics.CGPoint(68.45f, 34.98f), new CoreGraphics.CGPoint(76.28f, 34.27f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(90.69f, 37.89f), new CoreGraphics.CGPoint(85.72f, 35.76f), new CoreGraphics.CGPoint(88.56f, 36.7f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(93.37f, 39.93f), new CoreGraphics.CGPoint(91.75f, 38.48f), new CoreGraphics.CGPoint(92.68f, 39.17f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(94.67f, 42.6f), new CoreGraphics.CGPoint(94.06f, 40.68f), new CoreGraphics.CGPoint(94.58f, 41.58f));
            // The loop's outer edge reaches its rightmost point at about x 94.67, near y 42.6,
            // before the curve turns back left toward x 78.
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(90.05f, 49.59f), new CoreGraphics.CGPoint(94.98f, 45.99f), new CoreGraphics.CGPoint(92.7f, 48.17f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(80.98f, 52.72f), new CoreGraphics.CGPoint(87.39f, 51.01f), new CoreGraphics.CGPoint(83.93f, 51.94f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(78.16f, 54.14f), new CoreGraphics.CGPoint(79.29f, 53.17f), new CoreGraphics.CGPoint(78.49f, 53.73f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(78.03f, 55.01f), new CoreGraphics.CGPoint(77.9f, 54.45f), new CoreGraphics.CGPoint(77.9f, 54.71f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(79.46f, 56.3f), new CoreGraphics.CGPoint(78.21f, 55.39f), new CoreGraphics.CGPoint(78.67f, 55.88f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(82.27f, 57.01f), new CoreGraphics.CGPoint(80.23f, 56.7f), new CoreGraphics.CGPoint(81.21f, 56.98f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(84.77f, 56.89f), new CoreGraphics.CGPoint(82.83f, 57.02f), new CoreGraphics.CGPoint(83.67f, 56.97f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(85.49f, 56.84f), new CoreGraphics.CGPoint(85, 56.87f), new CoreGraphics.CGPoint(85.24f, 56.85f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(88.47f, 56.63f), new CoreGraphics.CGPoint(86.4f, 56.77f), new CoreGraphics.CGPoint(87.42f, 56.69f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(96.86f, 56.97f), new CoreGraphics.CGPoint(91.16f, 56.49f), new CoreGraphics.CGPoint(94.26f, 56.44f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(102.66f, 61.38f), new CoreGraphics.CGPoint(99.38f, 57.48f), new CoreGraphics.CGPoint(101.95f, 58.66f));
            // Turning point at the far end. From (102.66, 61.38) the edge runs down to the cap
            // around (99.02, 71.55) and (97.21, 71.84), then back along the other side of the
            // band.
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(99.02f, 71.55f), new CoreGraphics.CGPoint(103.33f, 63.95f), new CoreGraphics.CGPoint(102.11f, 67.28f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(97.21f, 71.84f), new CoreGraphics.CGPoint(98.6f, 72.13f), new CoreGraphics.CGPoint(97.79f, 72.26f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(96.92f, 70.02f), new CoreGraphics.CGPoint(96.62f, 71.42f), new CoreGraphics.CGPoint(96.5f, 70.61f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(100.14f, 62.03f), new CoreGraphics.CGPoint(99.97f, 65.82f), new CoreGraphics.CGPoint(100.49f, 63.37f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(96.34f, 59.52f), new CoreGraphics.CGPoint(99.84f, 60.85f), new CoreGraphics.CGPoint(98.65f, 59.99f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(88.62f, 59.23f), new CoreGraphics.CGPoint(94.09f, 59.06f), new CoreGraphics.CGPoint(91.28f, 59.08f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(85.7f, 59.43f), new CoreGraphics.CGPoint(87.59f, 59.29f), new CoreGraphics.CGPoint(86.6f, 59.36f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(84.96f, 59.48f), new CoreGraphics.CGPoint(85.44f, 59.45f), new CoreGraphics.CGPoint(85.2f, 59.47f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(82.2f, 59.6f), new CoreGraphics.CGPoint(83.89f, 59.56f), new CoreGraphics.CGPoint(82.91f, 59.62f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(78.25f, 58.6f), new CoreGraphics.CGPoint(80.75f, 59.57f), new CoreGraphics.CGPoint(79.38f, 59.19f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(75.67f, 56.09f), new CoreGraphics.CGPoint(77.14f, 58.02f), new CoreGraphics.CGPoint(76.17f, 57.16f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(76.13f, 52.5f), new CoreGraphics.CGPoint(75.14f, 54.94f), new CoreGraphics.CGPoint(75.23f, 53.63f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(80.31f, 50.21f), new CoreGraphics.CGPoint(76.97f, 51.47f), new CoreGraphics.CGPoint(78.39f, 50.72f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(88.82f, 47.3f), new CoreGraphics.CGPoint(83.34f, 49.4f), new CoreGraphics.CGPoint(86.48f, 48.55f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(92.08f, 42.84f), new CoreGraphics.CGPoint(91.16f, 46.04f), new CoreGraphics.CGPoint(92.25f, 44.64f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(91.45f, 41.68f), new CoreGraphics.CGPoint(92.06f, 42.57f), new CoreGraphics.CGPoint(91.9f, 42.17f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(89.42f, 40.16f), new CoreGraphics.CGPoint(91, 41.18f), new CoreGraphics.CGPoint(90.32f, 40.66f));
            uIBezierPath33.AddCurveToPoint(new CoreGraphics.CGPoint(82.16f, 37.83f), new CoreGraphics.CGPoint(87.62f, 39.15f), new CoreGraphics.CGPoint(85.08f, 38.29f));
            uIBezierPath33.ClosePath();
            uIBezierPath33.UsesEvenOddFillRule = true;

            color2.SetFill();
            // Last fill inside the layer, so this band lies on top of everything it crosses,
            // including the white column, the C-shaped band and the large shape's outline.
            uIBezierPath33.Fill();


            // Composites the whole group onto the context at once, with the translucent strip
            // already blended with the white beneath it inside the layer. It has to run while the
            // nested state is still in place, before the RestoreState that removes the clip.
            context.EndTransparencyLayer();
            // Pops the state saved just before the layer began, dropping the design-square clip
            // and the fill colour last set inside it. The translate and scale survive until the
            // final RestoreState that follows, which returns the caller's context to how it was
            // before the call. Both restores are needed; leaving one out leaves the caller one
            // saved level deep, still transformed or clipped.
            context.RestoreState();

            //// Restore the context
            context.RestoreState();
        }
    }
}

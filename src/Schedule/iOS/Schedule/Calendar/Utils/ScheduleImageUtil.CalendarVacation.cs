/*
 * Renders a fixed vector icon into whatever UIKit graphics context is current, using a 130 by 130
 * design space that is mapped onto a caller-supplied frame. The drawing method saves the context
 * state and applies a translate and a scale derived from the frame that ResizingBehaviorApply
 * returns. It then fills a long fixed sequence of Bezier paths back to front, inside a clipped
 * transparency layer. Every fill is opaque and later fills paint over earlier ones, so the order
 * of the blocks is part of the picture. Each state change is undone before returning, which leaves
 * the caller's context as it was found.
 */
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace Schedule.iOS.Schedule.Calendar.Utils
{
	public partial class ScheduleImageUtil : NSObject
	{

		#region Drawing Methods

        /// <summary>
        /// Returns nothing; its only output is pixels written into the current context. targetFrame
        /// is in the context's current user space, and resizing is passed straight to
        /// ResizingBehaviorApply to choose where the icon sits inside that frame. It must run while
        /// a UIKit graphics context is current, such as inside a view's Draw override or an image
        /// renderer block. Otherwise GetCurrentContext yields null and the first SaveState call
        /// throws.
        /// </summary>
        public static void DrawCalendar_vacation (CGRect targetFrame, ResizingBehavior resizing) {
            //// General Declarations
            CGContext context = UIGraphics.GetCurrentContext ();
            
            //// Resize to Target Frame
            context.SaveState ();
            // Every coordinate below is written for this 130 by 130 design box.
            // ResizingBehaviorApply returns the rectangle inside targetFrame that the box should
            // occupy under the chosen resizing, and the next two calls map the box onto that
            // rectangle.
            CGRect calendar_vacationFrame = ResizingBehaviorApply (resizing, new CGRect (0, 0, 130, 130), targetFrame);
            // CoreGraphics applies the most recently concatenated transform to points first.
            // Because this translation comes before the scale, points are scaled in design units
            // and only then shifted, so design origin (0, 0) lands exactly on the returned frame's
            // top-left corner.
            context.TranslateCTM (calendar_vacationFrame.X, calendar_vacationFrame.Y);
            // Width and height are scaled independently, so a non-square frame stretches the icon.
            // Example: for a returned frame of (10, 20, 65, 65), both factors are 65 / 130 = 0.5,
            // and design point (130, 130) becomes (65, 65) and then (10 + 65, 20 + 65) = (75, 85).
            context.ScaleCTM (calendar_vacationFrame.Width / 130, calendar_vacationFrame.Height / 130);
            
            
            //// Color Declarations
            UIColor white = UIColor.FromRGBA (1.000f, 1.000f, 1.000f, 1.000f);
            // The components are red, green, blue and alpha in the 0 to 1 range; alpha 1 makes
            // every fill opaque. These values give a pale blue, used only for the round backdrop
            // circle.
            UIColor cream = UIColor.FromRGBA (0.780f, 0.906f, 0.953f, 1.000f);
            // Slightly paler than cream; it fills only the curved shaded region along the left
            // side of the page.
            UIColor cream2 = UIColor.FromRGBA (0.878f, 0.945f, 0.980f, 1.000f);
            // Used for every outline, tab ring, border bar and sun ray; in 8-bit terms it is about
            // (0, 71, 124), since 0.278 × 255 ≈ 71 and 0.486 × 255 ≈ 124.
            UIColor iconNavyBlue = UIColor.FromRGBA (0.000f, 0.278f, 0.486f, 1.000f);
            // Fills the header band, the sun disk and the umbrella canopy.
            UIColor iconOrange = UIColor.FromRGBA (0.976f, 0.773f, 0.659f, 1.000f);
            // A deeper shade of iconOrange, used for the strip along the bottom of the header and
            // for the two flat facets on the canopy.
            UIColor iconOrangeDark = UIColor.FromRGBA (0.969f, 0.663f, 0.490f, 1.000f);
            
            //// btn calendar Drawing
            context.SaveState ();
            // Everything drawn until EndTransparencyLayer is composited onto the context as one
            // group. Any alpha, shadow or blend mode the caller set therefore applies to the icon
            // as a whole, not shape by shape where shapes overlap. Passing null supplies no
            // auxiliary info dictionary.
            context.BeginTransparencyLayer (null);
            // The mask rectangle covers the whole design box, so after the scale it matches the
            // resized frame exactly.
            UIBezierPath calenderMaskRectanglePath = UIBezierPath.FromRect (new CGRect (0, 0, 130, 130));
            // AddClip intersects the current clip with this rectangle, so no later fill can spill
            // outside the frame. The clip belongs to the graphics state saved just before the
            // layer began, so it is lifted by the matching RestoreState after the layer ends.
            calenderMaskRectanglePath.AddClip ();
            // A 104-unit circle centred at (13 + 52, 12.7 + 52) = (65, 64.7). It is filled first
            // so that every later shape paints over it.
            UIBezierPath calenderRoundPath = UIBezierPath.FromOval (new CGRect (13, 12.7f, 104, 104));
            cream.SetFill ();
            calenderRoundPath.Fill ();
            // The white page body spans x 14.38 to 115.83 and y 25.99 to 98.14, with a 5.2-unit
            // corner radius. It covers the middle of the backdrop circle.
            UIBezierPath path = UIBezierPath.FromRoundedRect (new CGRect (14.38f, 25.99f, 101.45f, 72.15f), 5.2f);
            white.SetFill ();
            path.Fill ();
            // The three white rectangles are each 5.95 wide, start at x 29.27, 60.62 and 91.98
            // (about 31.35 apart), and reach from y 18.62 to 30.42. They mark the binding tab
            // positions in white before the header band is drawn over their lower part.
            UIBezierPath path2 = UIBezierPath.FromRect (new CGRect (29.27f, 18.62f, 5.95f, 11.8f));
            white.SetFill ();
            path2.Fill ();
            UIBezierPath rectanglePath = UIBezierPath.FromRect (new CGRect (60.62f, 18.62f, 5.95f, 11.8f));
            white.SetFill ();
            rectanglePath.Fill ();
            UIBezierPath rectangle2Path = UIBezierPath.FromRect (new CGRect (91.98f, 18.62f, 5.95f, 11.8f));
            white.SetFill ();
            rectangle2Path.Fill ();
            // A cream2 region bounded on the left by the page edge between y 38.96 and 99.12 and
            // on the right by curves bulging into the page. It is drawn over the white page and
            // before the navy border, so the border later sits on top of its left and bottom
            // edges.
            UIBezierPath pathPath = new UIBezierPath ();
            pathPath.MoveTo (new CGPoint (30.32f, 61.05f));
            // In this binding AddCurveToPoint takes the end point first, then the two control
            // points. The curve starts from the path's current point, so swapping arguments would
            // bend the curve through the wrong points.
            pathPath.AddCurveToPoint (new CGPoint (26.94f, 38.96f), new CGPoint (39.67f, 49.19f), new CGPoint (28.56f, 40.5f));
            pathPath.AddLineTo (new CGPoint (13.66f, 38.96f));
            pathPath.AddLineTo (new CGPoint (14.28f, 94.51f));
            pathPath.AddLineTo (new CGPoint (16.16f, 97.96f));
            pathPath.AddLineTo (new CGPoint (18.79f, 99.12f));
            pathPath.AddLineTo (new CGPoint (45.09f, 99.12f));
            pathPath.AddLineTo (new CGPoint (53.7f, 99.12f));
            pathPath.AddCurveToPoint (new CGPoint (35.92f, 93.74f), new CGPoint (53.7f, 99.12f), new CGPoint (51.32f, 89.51f));
            pathPath.AddCurveToPoint (new CGPoint (30.32f, 61.05f), new CGPoint (25.36f, 96.64f), new CGPoint (19.94f, 74.2f));
            pathPath.ClosePath ();
            cream2.SetFill ();
            pathPath.Fill ();
            // The orange header band runs from x 14.13 to 116.14 and y 25.89 to 38.57, with curved
            // top corners. It is painted over the page top and over the lower part of the white
            // tab rectangles.
            UIBezierPath path_15Path = new UIBezierPath ();
            path_15Path.MoveTo (new CGPoint (116.14f, 38.57f));
            path_15Path.AddLineTo (new CGPoint (14.13f, 38.57f));
            path_15Path.AddCurveToPoint (new CGPoint (14.13f, 31.86f), new CGPoint (13.91f, 38.57f), new CGPoint (13.6f, 37.23f));
            path_15Path.AddCurveToPoint (new CGPoint (19.35f, 25.89f), new CGPoint (14.65f, 26.48f), new CGPoint (17.83f, 25.64f));
            path_15Path.AddLineTo (new CGPoint (110.73f, 25.89f));
            path_15Path.AddCurveToPoint (new CGPoint (116.14f, 38.57f), new CGPoint (116.41f, 25.89f), new CGPoint (116.7f, 34.34f));
            path_15Path.ClosePath ();
            iconOrange.SetFill ();
            path_15Path.Fill ();
            // A darker wedge along the bottom of the header, from the curved point at (21.87,
            // 33.2) out to x 115.93 and down to y 38.82. Drawn after the band, it shades the
            // band's lower edge instead of being hidden by it.
            UIBezierPath pathPath2 = new UIBezierPath ();
            pathPath2.MoveTo (new CGPoint (21.87f, 33.2f));
            pathPath2.AddCurveToPoint (new CGPoint (17.23f, 27.01f), new CGPoint (18.33f, 30.87f), new CGPoint (18.73f, 27.89f));
            pathPath2.AddLineTo (new CGPoint (14.36f, 30.21f));
            pathPath2.AddLineTo (new CGPoint (14.36f, 38.82f));
            pathPath2.AddLineTo (new CGPoint (115.93f, 38.82f));
            pathPath2.AddLineTo (new CGPoint (115.93f, 34.72f));
            pathPath2.AddCurveToPoint (new CGPoint (21.87f, 33.2f), new CGPoint (85.31f, 34.72f), new CGPoint (25.17f, 35.39f));
            pathPath2.ClosePath ();
            iconOrangeDark.SetFill ();
            pathPath2.Fill ();
            // A white rounded rectangle, 8.95 by 16.2 with radius 4.4, under the first tab ring.
            // The ring is drawn with the even-odd rule, so its hole shows this white rather than
            // the orange header.
            UIBezierPath rectangle3Path = UIBezierPath.FromRoundedRect (new CGRect (28.17f, 17.16f, 8.95f, 16.2f), 4.4f);
            white.SetFill ();
            rectangle3Path.Fill ();
            // Two closed subpaths: an inner rounded slot (x 30.76 to 34.51) and an outer rounded
            // slot (x 28.16 to 37.11). The outer width is 8.95 and the inner 3.75, so the visible
            // ring is (8.95 − 3.75) / 2 = 2.6 units thick, the same thickness used for every navy
            // outline in the icon.
            UIBezierPath path3 = new UIBezierPath ();
            path3.MoveTo (new CGPoint (34.51f, 28.87f));
            path3.AddLineTo (new CGPoint (34.51f, 21.63f));
            path3.AddCurveToPoint (new CGPoint (32.63f, 19.76f), new CGPoint (34.51f, 20.6f), new CGPoint (33.67f, 19.76f));
            path3.AddCurveToPoint (new CGPoint (30.76f, 21.63f), new CGPoint (31.6f, 19.76f), new CGPoint (30.76f, 20.6f));
            path3.AddLineTo (new CGPoint (30.76f, 28.87f));
            path3.AddCurveToPoint (new CGPoint (32.63f, 30.75f), new CGPoint (30.76f, 29.91f), new CGPoint (31.6f, 30.75f));
            path3.AddCurveToPoint (new CGPoint (34.51f, 28.87f), new CGPoint (33.67f, 30.75f), new CGPoint (34.51f, 29.91f));
            path3.ClosePath ();
            // MoveTo starts a separate contour. Without it the outer outline would join the inner
            // one with a connecting segment, and the fill would leak across.
            path3.MoveTo (new CGPoint (32.63f, 17.16f));
            path3.AddCurveToPoint (new CGPoint (28.16f, 21.63f), new CGPoint (30.16f, 17.16f), new CGPoint (28.16f, 19.16f));
            path3.AddLineTo (new CGPoint (28.16f, 28.87f));
            path3.AddCurveToPoint (new CGPoint (32.63f, 33.35f), new CGPoint (28.16f, 31.35f), new CGPoint (30.16f, 33.35f));
            path3.AddCurveToPoint (new CGPoint (37.11f, 28.87f), new CGPoint (35.1f, 33.35f), new CGPoint (37.11f, 31.35f));
            path3.AddLineTo (new CGPoint (37.11f, 21.63f));
            path3.AddCurveToPoint (new CGPoint (32.63f, 17.16f), new CGPoint (37.11f, 19.16f), new CGPoint (35.1f, 17.16f));
            path3.ClosePath ();
            // With even-odd filling, a point inside both contours crosses two edges and stays
            // unfilled, so only the band between them is painted. The default nonzero rule would
            // depend on the contours' winding directions and could fill the hole solid.
            path3.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path3.Fill ();
            // Second tab: the same white backing and even-odd ring as the first, shifted right so
            // the ring centre moves from x 32.63 to x 63.6.
            UIBezierPath rectangle4Path = UIBezierPath.FromRoundedRect (new CGRect (59.12f, 17.16f, 8.95f, 16.2f), 4.4f);
            white.SetFill ();
            rectangle4Path.Fill ();
            UIBezierPath path4 = new UIBezierPath ();
            path4.MoveTo (new CGPoint (65.47f, 28.87f));
            path4.AddLineTo (new CGPoint (65.47f, 21.63f));
            path4.AddCurveToPoint (new CGPoint (63.6f, 19.76f), new CGPoint (65.47f, 20.6f), new CGPoint (64.63f, 19.76f));
            path4.AddCurveToPoint (new CGPoint (61.72f, 21.63f), new CGPoint (62.56f, 19.76f), new CGPoint (61.72f, 20.6f));
            path4.AddLineTo (new CGPoint (61.72f, 28.87f));
            path4.AddCurveToPoint (new CGPoint (63.6f, 30.75f), new CGPoint (61.72f, 29.91f), new CGPoint (62.56f, 30.75f));
            path4.AddCurveToPoint (new CGPoint (65.47f, 28.87f), new CGPoint (64.63f, 30.75f), new CGPoint (65.47f, 29.91f));
            path4.ClosePath ();
            path4.MoveTo (new CGPoint (63.6f, 17.16f));
            path4.AddCurveToPoint (new CGPoint (59.12f, 21.63f), new CGPoint (61.13f, 17.16f), new CGPoint (59.12f, 19.16f));
            path4.AddLineTo (new CGPoint (59.12f, 28.87f));
            path4.AddCurveToPoint (new CGPoint (63.6f, 33.35f), new CGPoint (59.12f, 31.35f), new CGPoint (61.13f, 33.35f));
            path4.AddCurveToPoint (new CGPoint (68.07f, 28.87f), new CGPoint (66.07f, 33.35f), new CGPoint (68.07f, 31.35f));
            path4.AddLineTo (new CGPoint (68.07f, 21.63f));
            path4.AddCurveToPoint (new CGPoint (63.6f, 17.16f), new CGPoint (68.07f, 19.16f), new CGPoint (66.07f, 17.16f));
            path4.ClosePath ();
            path4.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path4.Fill ();
            // Third tab: the same shapes again, with the ring centre at x 94.93.
            UIBezierPath rectangle5Path = UIBezierPath.FromRoundedRect (new CGRect (90.48f, 17.16f, 8.95f, 16.2f), 4.4f);
            white.SetFill ();
            rectangle5Path.Fill ();
            UIBezierPath path5 = new UIBezierPath ();
            path5.MoveTo (new CGPoint (96.81f, 28.87f));
            path5.AddLineTo (new CGPoint (96.81f, 21.63f));
            path5.AddCurveToPoint (new CGPoint (94.93f, 19.76f), new CGPoint (96.81f, 20.6f), new CGPoint (95.97f, 19.76f));
            path5.AddCurveToPoint (new CGPoint (93.05f, 21.63f), new CGPoint (93.89f, 19.76f), new CGPoint (93.05f, 20.6f));
            path5.AddLineTo (new CGPoint (93.05f, 28.87f));
            path5.AddCurveToPoint (new CGPoint (94.93f, 30.75f), new CGPoint (93.05f, 29.91f), new CGPoint (93.89f, 30.75f));
            path5.AddCurveToPoint (new CGPoint (96.81f, 28.87f), new CGPoint (95.97f, 30.75f), new CGPoint (96.81f, 29.91f));
            path5.ClosePath ();
            path5.MoveTo (new CGPoint (94.93f, 17.16f));
            path5.AddCurveToPoint (new CGPoint (90.45f, 21.63f), new CGPoint (92.46f, 17.16f), new CGPoint (90.45f, 19.16f));
            path5.AddLineTo (new CGPoint (90.45f, 28.87f));
            path5.AddCurveToPoint (new CGPoint (94.93f, 33.35f), new CGPoint (90.45f, 31.35f), new CGPoint (92.46f, 33.35f));
            path5.AddCurveToPoint (new CGPoint (99.41f, 28.87f), new CGPoint (97.4f, 33.35f), new CGPoint (99.41f, 31.35f));
            path5.AddLineTo (new CGPoint (99.41f, 21.63f));
            path5.AddCurveToPoint (new CGPoint (94.93f, 17.16f), new CGPoint (99.41f, 19.16f), new CGPoint (97.4f, 17.16f));
            path5.ClosePath ();
            path5.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path5.Fill ();
            // A navy bar 2.6 high (y 37.52 to 40.12) with 1.3-radius rounded ends, running from x
            // 13.06 to 112.51 along the bottom of the header. It is drawn after the header fills
            // so it stays visible over them.
            UIBezierPath path8Path = new UIBezierPath ();
            path8Path.MoveTo (new CGPoint (13.06f, 38.82f));
            path8Path.AddCurveToPoint (new CGPoint (14.36f, 37.52f), new CGPoint (13.06f, 38.1f), new CGPoint (13.64f, 37.52f));
            path8Path.AddLineTo (new CGPoint (111.21f, 37.52f));
            path8Path.AddCurveToPoint (new CGPoint (112.51f, 38.82f), new CGPoint (111.93f, 37.52f), new CGPoint (112.51f, 38.1f));
            path8Path.AddCurveToPoint (new CGPoint (111.21f, 40.12f), new CGPoint (112.51f, 39.54f), new CGPoint (111.93f, 40.12f));
            path8Path.AddLineTo (new CGPoint (14.36f, 40.12f));
            path8Path.AddCurveToPoint (new CGPoint (13.06f, 38.82f), new CGPoint (13.64f, 40.12f), new CGPoint (13.06f, 39.54f));
            path8Path.ClosePath ();
            // This path has only one contour, so even-odd and nonzero filling give the same
            // result. The flag only keeps it consistent with the other outline blocks.
            path8Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path8Path.Fill ();
            // One closed band, 2.6 thick (x 13.06 to 15.66), that outlines the page's left edge
            // and bottom edge up to x 106.46. It continues across the top-left from the corner to
            // x 30.58. The outer corner radius is 6.5 and the inner 3.9, so the band keeps a
            // constant width around the corner.
            UIBezierPath path9Path = new UIBezierPath ();
            path9Path.MoveTo (new CGPoint (19.56f, 27.29f));
            path9Path.AddCurveToPoint (new CGPoint (15.66f, 31.19f), new CGPoint (17.41f, 27.29f), new CGPoint (15.66f, 29.03f));
            path9Path.AddLineTo (new CGPoint (15.66f, 92.93f));
            path9Path.AddCurveToPoint (new CGPoint (19.56f, 96.83f), new CGPoint (15.66f, 95.08f), new CGPoint (17.41f, 96.83f));
            path9Path.AddLineTo (new CGPoint (105.16f, 96.83f));
            path9Path.AddCurveToPoint (new CGPoint (106.46f, 98.13f), new CGPoint (105.87f, 96.83f), new CGPoint (106.46f, 97.41f));
            path9Path.AddCurveToPoint (new CGPoint (105.16f, 99.43f), new CGPoint (106.46f, 98.84f), new CGPoint (105.87f, 99.43f));
            path9Path.AddLineTo (new CGPoint (19.56f, 99.43f));
            path9Path.AddCurveToPoint (new CGPoint (13.06f, 92.93f), new CGPoint (15.97f, 99.43f), new CGPoint (13.06f, 96.52f));
            path9Path.AddLineTo (new CGPoint (13.06f, 31.19f));
            path9Path.AddCurveToPoint (new CGPoint (19.56f, 24.69f), new CGPoint (13.06f, 27.6f), new CGPoint (15.97f, 24.69f));
            path9Path.AddLineTo (new CGPoint (29.28f, 24.69f));
            path9Path.AddCurveToPoint (new CGPoint (30.58f, 25.99f), new CGPoint (30f, 24.69f), new CGPoint (30.58f, 25.27f));
            path9Path.AddCurveToPoint (new CGPoint (29.28f, 27.29f), new CGPoint (30.58f, 26.71f), new CGPoint (30f, 27.29f));
            path9Path.AddLineTo (new CGPoint (19.56f, 27.29f));
            path9Path.ClosePath ();
            path9Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path9Path.Fill ();
            // A short top-edge segment from x 35.44 to 54.45, 2.6 high with rounded caps. Together
            // with the neighbouring segments it leaves gaps where the tab rings sit.
            UIBezierPath path10Path = new UIBezierPath ();
            path10Path.MoveTo (new CGPoint (35.44f, 25.99f));
            path10Path.AddCurveToPoint (new CGPoint (36.74f, 24.69f), new CGPoint (35.44f, 25.27f), new CGPoint (36.02f, 24.69f));
            path10Path.AddLineTo (new CGPoint (53.15f, 24.69f));
            path10Path.AddCurveToPoint (new CGPoint (54.45f, 25.99f), new CGPoint (53.87f, 24.69f), new CGPoint (54.45f, 25.27f));
            path10Path.AddCurveToPoint (new CGPoint (53.15f, 27.29f), new CGPoint (54.45f, 26.71f), new CGPoint (53.87f, 27.29f));
            path10Path.AddLineTo (new CGPoint (36.74f, 27.29f));
            path10Path.AddCurveToPoint (new CGPoint (35.44f, 25.99f), new CGPoint (36.02f, 27.29f), new CGPoint (35.44f, 26.71f));
            path10Path.ClosePath ();
            path10Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path10Path.Fill ();
            // The next top-edge segment, from x 66.77 to 85.79, between the second and third tab
            // positions.
            UIBezierPath path11Path = new UIBezierPath ();
            path11Path.MoveTo (new CGPoint (66.77f, 25.99f));
            path11Path.AddCurveToPoint (new CGPoint (68.07f, 24.69f), new CGPoint (66.77f, 25.27f), new CGPoint (67.36f, 24.69f));
            path11Path.AddLineTo (new CGPoint (84.49f, 24.69f));
            path11Path.AddCurveToPoint (new CGPoint (85.79f, 25.99f), new CGPoint (85.2f, 24.69f), new CGPoint (85.79f, 25.27f));
            path11Path.AddCurveToPoint (new CGPoint (84.49f, 27.29f), new CGPoint (85.79f, 26.71f), new CGPoint (85.2f, 27.29f));
            path11Path.AddLineTo (new CGPoint (68.07f, 27.29f));
            path11Path.AddCurveToPoint (new CGPoint (66.77f, 25.99f), new CGPoint (67.36f, 27.29f), new CGPoint (66.77f, 26.71f));
            path11Path.ClosePath ();
            path11Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path11Path.Fill ();
            // Outlines the top-right segment from x 97.36, the right edge (x 114.52 to 117.12)
            // down to y 89.52, and a curve ending in a rounded tip between x 109.43 and 110.73
            // near the bottom. It does not join the bottom band, which stops at x 106.46.
            UIBezierPath path12Path = new UIBezierPath ();
            path12Path.MoveTo (new CGPoint (110.62f, 27.29f));
            path12Path.AddCurveToPoint (new CGPoint (114.52f, 31.19f), new CGPoint (112.77f, 27.29f), new CGPoint (114.52f, 29.03f));
            path12Path.AddLineTo (new CGPoint (114.52f, 89.52f));
            path12Path.AddCurveToPoint (new CGPoint (113.94f, 94.64f), new CGPoint (114.52f, 91.44f), new CGPoint (114.48f, 93.28f));
            path12Path.AddCurveToPoint (new CGPoint (112.89f, 96.06f), new CGPoint (113.69f, 95.28f), new CGPoint (113.35f, 95.75f));
            path12Path.AddCurveToPoint (new CGPoint (110.73f, 96.62f), new CGPoint (112.44f, 96.37f), new CGPoint (111.78f, 96.62f));
            path12Path.AddCurveToPoint (new CGPoint (109.43f, 97.92f), new CGPoint (110.01f, 96.62f), new CGPoint (109.43f, 97.2f));
            path12Path.AddCurveToPoint (new CGPoint (110.73f, 99.22f), new CGPoint (109.43f, 98.63f), new CGPoint (110.01f, 99.22f));
            path12Path.AddCurveToPoint (new CGPoint (114.38f, 98.19f), new CGPoint (112.19f, 99.22f), new CGPoint (113.41f, 98.87f));
            path12Path.AddCurveToPoint (new CGPoint (116.36f, 95.59f), new CGPoint (115.35f, 97.52f), new CGPoint (115.97f, 96.58f));
            path12Path.AddCurveToPoint (new CGPoint (117.12f, 89.52f), new CGPoint (117.11f, 93.69f), new CGPoint (117.12f, 91.33f));
            path12Path.AddLineTo (new CGPoint (117.12f, 31.19f));
            path12Path.AddCurveToPoint (new CGPoint (110.62f, 24.69f), new CGPoint (117.12f, 27.6f), new CGPoint (114.21f, 24.69f));
            path12Path.AddLineTo (new CGPoint (98.66f, 24.69f));
            path12Path.AddCurveToPoint (new CGPoint (97.36f, 25.99f), new CGPoint (97.94f, 24.69f), new CGPoint (97.36f, 25.27f));
            path12Path.AddCurveToPoint (new CGPoint (98.66f, 27.29f), new CGPoint (97.36f, 26.71f), new CGPoint (97.94f, 27.29f));
            path12Path.AddLineTo (new CGPoint (110.62f, 27.29f));
            path12Path.ClosePath ();
            path12Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path12Path.Fill ();
            // The orange disk is 13.2 in diameter, centred at (88.1, 59.31). It is drawn before
            // its navy ring so the ring's even-odd hole shows the orange.
            UIBezierPath lockPath = UIBezierPath.FromOval (new CGRect (81.5f, 52.71f, 13.2f, 13.2f));
            iconOrange.SetFill ();
            lockPath.Fill ();
            // Ring around the disk, centred at (88.12, 59.37): the outer circle has radius 96.04 −
            // 88.12 = 7.92 and the inner circle 93.44 − 88.12 = 5.32. The painted band is
            // therefore 2.6 wide, like the other outlines, and it overlaps the orange disk's edge.
            UIBezierPath path13Path = new UIBezierPath ();
            path13Path.MoveTo (new CGPoint (88.12f, 54.05f));
            path13Path.AddCurveToPoint (new CGPoint (82.8f, 59.37f), new CGPoint (85.18f, 54.05f), new CGPoint (82.8f, 56.43f));
            path13Path.AddCurveToPoint (new CGPoint (88.12f, 64.69f), new CGPoint (82.8f, 62.31f), new CGPoint (85.18f, 64.69f));
            path13Path.AddCurveToPoint (new CGPoint (93.44f, 59.37f), new CGPoint (91.06f, 64.69f), new CGPoint (93.44f, 62.31f));
            path13Path.AddCurveToPoint (new CGPoint (88.12f, 54.05f), new CGPoint (93.44f, 56.43f), new CGPoint (91.06f, 54.05f));
            path13Path.ClosePath ();
            path13Path.MoveTo (new CGPoint (80.2f, 59.37f));
            path13Path.AddCurveToPoint (new CGPoint (88.12f, 51.45f), new CGPoint (80.2f, 55), new CGPoint (83.75f, 51.45f));
            path13Path.AddCurveToPoint (new CGPoint (96.04f, 59.37f), new CGPoint (92.49f, 51.45f), new CGPoint (96.04f, 55));
            path13Path.AddCurveToPoint (new CGPoint (88.12f, 67.29f), new CGPoint (96.04f, 63.75f), new CGPoint (92.49f, 67.29f));
            path13Path.AddCurveToPoint (new CGPoint (80.2f, 59.37f), new CGPoint (83.75f, 67.29f), new CGPoint (80.2f, 63.75f));
            path13Path.ClosePath ();
            path13Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path13Path.Fill ();
            // The first of eight short navy capsules, each 2.6 wide, set around the ring; this one
            // sits above it, slightly tilted. The following blocks place the others below, right,
            // left and on the diagonals. Seven are written as explicit paths, and one is built
            // from a rotated rectangle.
            UIBezierPath path14Path = new UIBezierPath ();
            path14Path.MoveTo (new CGPoint (84.28f, 43.57f));
            path14Path.AddCurveToPoint (new CGPoint (85.88f, 44.49f), new CGPoint (84.98f, 43.38f), new CGPoint (85.69f, 43.79f));
            path14Path.AddLineTo (new CGPoint (86.74f, 47.73f));
            path14Path.AddCurveToPoint (new CGPoint (85.82f, 49.32f), new CGPoint (86.93f, 48.42f), new CGPoint (86.52f, 49.13f));
            path14Path.AddCurveToPoint (new CGPoint (84.23f, 48.4f), new CGPoint (85.13f, 49.51f), new CGPoint (84.42f, 49.09f));
            path14Path.AddLineTo (new CGPoint (83.36f, 45.16f));
            path14Path.AddCurveToPoint (new CGPoint (84.28f, 43.57f), new CGPoint (83.18f, 44.47f), new CGPoint (83.59f, 43.75f));
            path14Path.ClosePath ();
            path14Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path14Path.Fill ();
            // Capsule below the ring, between y 69.23 and 74.98.
            UIBezierPath path15Path = new UIBezierPath ();
            path15Path.MoveTo (new CGPoint (91.16f, 69.23f));
            path15Path.AddCurveToPoint (new CGPoint (92.75f, 70.15f), new CGPoint (91.85f, 69.04f), new CGPoint (92.56f, 69.45f));
            path15Path.AddLineTo (new CGPoint (93.62f, 73.39f));
            path15Path.AddCurveToPoint (new CGPoint (92.7f, 74.98f), new CGPoint (93.8f, 74.08f), new CGPoint (93.39f, 74.79f));
            path15Path.AddCurveToPoint (new CGPoint (91.11f, 74.06f), new CGPoint (92.01f, 75.16f), new CGPoint (91.29f, 74.75f));
            path15Path.AddLineTo (new CGPoint (90.24f, 70.82f));
            path15Path.AddCurveToPoint (new CGPoint (91.16f, 69.23f), new CGPoint (90.05f, 70.13f), new CGPoint (90.46f, 69.41f));
            path15Path.ClosePath ();
            path15Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path15Path.Fill ();
            // Capsule to the right of the ring, between x 97.91 and 103.67.
            UIBezierPath path16Path = new UIBezierPath ();
            path16Path.MoveTo (new CGPoint (97.91f, 56.11f));
            path16Path.AddCurveToPoint (new CGPoint (98.83f, 54.52f), new CGPoint (97.73f, 55.42f), new CGPoint (98.14f, 54.71f));
            path16Path.AddLineTo (new CGPoint (102.07f, 53.65f));
            path16Path.AddCurveToPoint (new CGPoint (103.67f, 54.57f), new CGPoint (102.77f, 53.47f), new CGPoint (103.48f, 53.88f));
            path16Path.AddCurveToPoint (new CGPoint (102.75f, 56.16f), new CGPoint (103.85f, 55.27f), new CGPoint (103.44f, 55.98f));
            path16Path.AddLineTo (new CGPoint (99.51f, 57.03f));
            path16Path.AddCurveToPoint (new CGPoint (97.91f, 56.11f), new CGPoint (98.81f, 57.22f), new CGPoint (98.1f, 56.81f));
            path16Path.ClosePath ();
            path16Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path16Path.Fill ();
            // Capsule to the left of the ring, between x 72.26 and 78.01.
            UIBezierPath path17Path = new UIBezierPath ();
            path17Path.MoveTo (new CGPoint (72.26f, 62.99f));
            path17Path.AddCurveToPoint (new CGPoint (73.17f, 61.4f), new CGPoint (72.07f, 62.3f), new CGPoint (72.48f, 61.58f));
            path17Path.AddLineTo (new CGPoint (76.41f, 60.53f));
            path17Path.AddCurveToPoint (new CGPoint (78.01f, 61.45f), new CGPoint (77.11f, 60.34f), new CGPoint (77.82f, 60.75f));
            path17Path.AddCurveToPoint (new CGPoint (77.09f, 63.04f), new CGPoint (78.19f, 62.14f), new CGPoint (77.78f, 62.85f));
            path17Path.AddLineTo (new CGPoint (73.85f, 63.91f));
            path17Path.AddCurveToPoint (new CGPoint (72.26f, 62.99f), new CGPoint (73.15f, 64.09f), new CGPoint (72.44f, 63.68f));
            path17Path.ClosePath ();
            path17Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path17Path.Fill ();
            // Upper-left diagonal capsule, running from about (74.2, 50.9) to (79.4, 53.9).
            UIBezierPath path18Path = new UIBezierPath ();
            path18Path.MoveTo (new CGPoint (74.23f, 50.91f));
            path18Path.AddCurveToPoint (new CGPoint (76.01f, 50.43f), new CGPoint (74.59f, 50.29f), new CGPoint (75.39f, 50.08f));
            path18Path.AddLineTo (new CGPoint (78.91f, 52.11f));
            path18Path.AddCurveToPoint (new CGPoint (79.39f, 53.89f), new CGPoint (79.53f, 52.47f), new CGPoint (79.75f, 53.27f));
            path18Path.AddCurveToPoint (new CGPoint (77.61f, 54.36f), new CGPoint (79.03f, 54.51f), new CGPoint (78.23f, 54.72f));
            path18Path.AddLineTo (new CGPoint (74.71f, 52.69f));
            path18Path.AddCurveToPoint (new CGPoint (74.23f, 50.91f), new CGPoint (74.09f, 52.33f), new CGPoint (73.87f, 51.53f));
            path18Path.ClosePath ();
            path18Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path18Path.Fill ();
            // This extra save isolates the translate and rotate below. The matching RestoreState
            // removes them before the next path, so the later capsules and umbrella are not drawn
            // rotated.
            context.SaveState ();
            // Moving the origin to the capsule's centre (99.8, 64.02) first makes the following
            // rotation turn the capsule about its own middle rather than about the design origin.
            context.TranslateCTM (99.8f, 64.02f);
            // 30 × π / 180 ≈ 0.5236 radians. In UIKit's y-down user space a positive angle turns
            // the bar clockwise on screen, which puts it on the lower-right diagonal.
            context.RotateCTM (30 * NMath.PI / 180);
            // The rectangle is centred on the new origin: −2.98 + 5.95 / 2 ≈ 0 and −1.3 + 2.6 / 2
            // = 0. Its 2.6 height matches the other capsules, and its 1.2 corner radius nearly
            // rounds the ends fully.
            UIBezierPath day_7_1_Path = UIBezierPath.FromRoundedRect (new CGRect (-2.98f, -1.3f, 5.95f, 2.6f), 1.2f);
            iconNavyBlue.SetFill ();
            day_7_1_Path.Fill ();
            // Must pair with the save just above. Omitting it would leave the rotation in place
            // for every later shape and unbalance the final RestoreState calls.
            context.RestoreState ();
            // Upper-right diagonal capsule, from about (92.3, 48.4) to (96.2, 45.0).
            UIBezierPath path19Path = new UIBezierPath ();
            path19Path.MoveTo (new CGPoint (92.74f, 50.14f));
            path19Path.AddCurveToPoint (new CGPoint (92.27f, 48.37f), new CGPoint (92.12f, 49.78f), new CGPoint (91.91f, 48.99f));
            path19Path.AddLineTo (new CGPoint (93.94f, 45.46f));
            path19Path.AddCurveToPoint (new CGPoint (95.72f, 44.99f), new CGPoint (94.3f, 44.84f), new CGPoint (95.1f, 44.63f));
            path19Path.AddCurveToPoint (new CGPoint (96.19f, 46.76f), new CGPoint (96.34f, 45.34f), new CGPoint (96.55f, 46.14f));
            path19Path.AddLineTo (new CGPoint (94.52f, 49.67f));
            path19Path.AddCurveToPoint (new CGPoint (92.74f, 50.14f), new CGPoint (94.16f, 50.29f), new CGPoint (93.36f, 50.5f));
            path19Path.ClosePath ();
            path19Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path19Path.Fill ();
            // Lower-left diagonal capsule, from about (79.0, 71.4) to (82.9, 69.8), which
            // completes the eight marks.
            UIBezierPath path20Path = new UIBezierPath ();
            path20Path.MoveTo (new CGPoint (79.46f, 73.15f));
            path20Path.AddCurveToPoint (new CGPoint (78.98f, 71.37f), new CGPoint (78.84f, 72.79f), new CGPoint (78.62f, 71.99f));
            path20Path.AddLineTo (new CGPoint (80.66f, 68.47f));
            path20Path.AddCurveToPoint (new CGPoint (82.44f, 67.99f), new CGPoint (81.02f, 67.84f), new CGPoint (81.81f, 67.63f));
            path20Path.AddCurveToPoint (new CGPoint (82.91f, 69.77f), new CGPoint (83.06f, 68.35f), new CGPoint (83.27f, 69.14f));
            path20Path.AddLineTo (new CGPoint (81.23f, 72.67f));
            path20Path.AddCurveToPoint (new CGPoint (79.46f, 73.15f), new CGPoint (80.88f, 73.29f), new CGPoint (80.08f, 73.51f));
            path20Path.ClosePath ();
            path20Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path20Path.Fill ();
            // The orange canopy has a straight-ish base from (60.61, 64.53) to (30.89, 72.49)
            // through (45.75, 68.51) and a dome that rises to about y 55.5. Its fill comes first,
            // so the darker facets and the navy outline paint over it.
            UIBezierPath pathPath3 = new UIBezierPath ();
            pathPath3.MoveTo (new CGPoint (60.61f, 64.53f));
            pathPath3.AddCurveToPoint (new CGPoint (45.75f, 68.51f), new CGPoint (54.74f, 66.1f), new CGPoint (53.96f, 66.31f));
            pathPath3.AddCurveToPoint (new CGPoint (30.89f, 72.49f), new CGPoint (37.54f, 70.71f), new CGPoint (37.96f, 70.6f));
            pathPath3.AddCurveToPoint (new CGPoint (42.26f, 55.49f), new CGPoint (28.96f, 65.3f), new CGPoint (34.05f, 57.69f));
            pathPath3.AddCurveToPoint (new CGPoint (60.61f, 64.53f), new CGPoint (50.47f, 53.29f), new CGPoint (58.69f, 57.34f));
            pathPath3.ClosePath ();
            iconOrange.SetFill ();
            pathPath3.Fill ();
            // A straight-edged darker facet on the left side of the canopy, from x 30.42 to 41.67.
            // It is drawn after the canopy and before the outline so that the outline covers its
            // edges.
            UIBezierPath idsPath = new UIBezierPath ();
            idsPath.MoveTo (new CGPoint (32.47f, 60.82f));
            idsPath.AddLineTo (new CGPoint (39.08f, 55.55f));
            idsPath.AddLineTo (new CGPoint (41.67f, 54.57f));
            idsPath.AddLineTo (new CGPoint (39.61f, 57.96f));
            idsPath.AddLineTo (new CGPoint (38.18f, 64.57f));
            idsPath.AddLineTo (new CGPoint (39.61f, 69.3f));
            idsPath.AddLineTo (new CGPoint (30.42f, 71.27f));
            idsPath.AddLineTo (new CGPoint (30.42f, 65.73f));
            idsPath.AddLineTo (new CGPoint (32.47f, 60.82f));
            idsPath.ClosePath ();
            iconOrangeDark.SetFill ();
            idsPath.Fill ();
            // The matching darker facet on the right side of the canopy, from x 42.32 to 60.41.
            UIBezierPath sumPath = new UIBezierPath ();
            sumPath.MoveTo (new CGPoint (53.41f, 56.15f));
            sumPath.AddLineTo (new CGPoint (45.05f, 54.89f));
            sumPath.AddLineTo (new CGPoint (42.32f, 55.34f));
            sumPath.AddLineTo (new CGPoint (45.79f, 57.25f));
            sumPath.AddLineTo (new CGPoint (50.33f, 62.26f));
            sumPath.AddLineTo (new CGPoint (51.46f, 67.07f));
            sumPath.AddLineTo (new CGPoint (60.41f, 64.17f));
            sumPath.AddLineTo (new CGPoint (57.64f, 59.38f));
            sumPath.AddLineTo (new CGPoint (53.41f, 56.15f));
            sumPath.ClosePath ();
            iconOrangeDark.SetFill ();
            sumPath.Fill ();
            // The first contour is the inner boundary: it runs along the base from (31.14, 71.18)
            // to (58.74, 63.78) and arcs back over the dome.
            UIBezierPath keyPath = new UIBezierPath ();
            keyPath.MoveTo (new CGPoint (31.14f, 71.18f));
            keyPath.AddLineTo (new CGPoint (58.74f, 63.78f));
            keyPath.AddCurveToPoint (new CGPoint (42.1f, 56.88f), new CGPoint (56.45f, 58.15f), new CGPoint (49.42f, 54.92f));
            keyPath.AddCurveToPoint (new CGPoint (31.14f, 71.18f), new CGPoint (34.78f, 58.85f), new CGPoint (30.3f, 65.16f));
            keyPath.ClosePath ();
            // The second contour is the outer boundary, running from (28.88, 73.13) over the dome
            // to (61.66, 64.34) and back along a rounded base edge.
            keyPath.MoveTo (new CGPoint (28.88f, 73.13f));
            keyPath.AddCurveToPoint (new CGPoint (41.43f, 54.37f), new CGPoint (26.71f, 65.03f), new CGPoint (32.55f, 56.75f));
            keyPath.AddCurveToPoint (new CGPoint (61.66f, 64.34f), new CGPoint (50.3f, 51.99f), new CGPoint (59.49f, 56.25f));
            keyPath.AddCurveToPoint (new CGPoint (60.74f, 65.93f), new CGPoint (61.85f, 65.04f), new CGPoint (61.44f, 65.75f));
            keyPath.AddLineTo (new CGPoint (30.47f, 74.05f));
            keyPath.AddCurveToPoint (new CGPoint (28.88f, 73.13f), new CGPoint (29.78f, 74.23f), new CGPoint (29.07f, 73.82f));
            keyPath.ClosePath ();
            // Even-odd leaves the area inside both contours unfilled, so the orange canopy and its
            // facets stay visible and only the band between the contours is painted navy.
            keyPath.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            keyPath.Fill ();
            // A tapering rib curve from near the canopy top at about (43, 54.3) sweeping down to
            // about (51.9, 67.2). It is drawn after the outline and reuses the navy fill.
            UIBezierPath kvkPath = new UIBezierPath ();
            kvkPath.MoveTo (new CGPoint (42.88f, 56.83f));
            kvkPath.AddCurveToPoint (new CGPoint (41.9f, 55.56f), new CGPoint (42.32f, 56.68f), new CGPoint (41.9f, 56.17f));
            kvkPath.AddCurveToPoint (new CGPoint (43.21f, 54.26f), new CGPoint (41.91f, 54.84f), new CGPoint (42.49f, 54.26f));
            kvkPath.AddCurveToPoint (new CGPoint (43.7f, 54.35f), new CGPoint (43.44f, 54.27f), new CGPoint (43.62f, 54.32f));
            kvkPath.AddCurveToPoint (new CGPoint (43.98f, 54.46f), new CGPoint (43.81f, 54.39f), new CGPoint (43.9f, 54.43f));
            kvkPath.AddCurveToPoint (new CGPoint (44.46f, 54.74f), new CGPoint (44.13f, 54.54f), new CGPoint (44.3f, 54.64f));
            kvkPath.AddCurveToPoint (new CGPoint (45.62f, 55.58f), new CGPoint (44.79f, 54.95f), new CGPoint (45.19f, 55.24f));
            kvkPath.AddCurveToPoint (new CGPoint (48.58f, 58.41f), new CGPoint (46.49f, 56.28f), new CGPoint (47.56f, 57.25f));
            kvkPath.AddCurveToPoint (new CGPoint (51.24f, 62.41f), new CGPoint (49.59f, 59.56f), new CGPoint (50.58f, 60.93f));
            kvkPath.AddCurveToPoint (new CGPoint (51.91f, 67.24f), new CGPoint (51.9f, 63.88f), new CGPoint (52.27f, 65.55f));
            kvkPath.AddCurveToPoint (new CGPoint (50.36f, 68.24f), new CGPoint (51.76f, 67.94f), new CGPoint (51.06f, 68.39f));
            kvkPath.AddCurveToPoint (new CGPoint (49.36f, 66.69f), new CGPoint (49.66f, 68.09f), new CGPoint (49.21f, 67.39f));
            kvkPath.AddCurveToPoint (new CGPoint (48.86f, 63.47f), new CGPoint (49.57f, 65.72f), new CGPoint (49.38f, 64.63f));
            kvkPath.AddCurveToPoint (new CGPoint (46.62f, 60.13f), new CGPoint (48.34f, 62.31f), new CGPoint (47.53f, 61.16f));
            kvkPath.AddCurveToPoint (new CGPoint (44, 57.61f), new CGPoint (45.72f, 59.1f), new CGPoint (44.77f, 58.22f));
            kvkPath.AddCurveToPoint (new CGPoint (43.07f, 56.93f), new CGPoint (43.62f, 57.31f), new CGPoint (43.3f, 57.08f));
            kvkPath.AddCurveToPoint (new CGPoint (42.88f, 56.83f), new CGPoint (42.99f, 56.88f), new CGPoint (42.92f, 56.85f));
            kvkPath.ClosePath ();
            kvkPath.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            kvkPath.Fill ();
            // The opposite rib, curving from about (42.9, 55.5) down to about (38.2, 70.5) and
            // back.
            UIBezierPath path21Path = new UIBezierPath ();
            path21Path.MoveTo (new CGPoint (42.46f, 57.07f));
            path21Path.AddCurveToPoint (new CGPoint (42.86f, 55.52f), new CGPoint (42.92f, 56.72f), new CGPoint (43.1f, 56.08f));
            path21Path.AddCurveToPoint (new CGPoint (41.14f, 54.85f), new CGPoint (42.57f, 54.86f), new CGPoint (41.8f, 54.57f));
            path21Path.AddCurveToPoint (new CGPoint (40.72f, 55.13f), new CGPoint (40.93f, 54.95f), new CGPoint (40.79f, 55.07f));
            path21Path.AddCurveToPoint (new CGPoint (40.51f, 55.35f), new CGPoint (40.64f, 55.21f), new CGPoint (40.57f, 55.28f));
            path21Path.AddCurveToPoint (new CGPoint (40.18f, 55.8f), new CGPoint (40.4f, 55.48f), new CGPoint (40.29f, 55.64f));
            path21Path.AddCurveToPoint (new CGPoint (39.44f, 57.06f), new CGPoint (39.96f, 56.13f), new CGPoint (39.7f, 56.56f));
            path21Path.AddCurveToPoint (new CGPoint (37.82f, 60.9f), new CGPoint (38.91f, 58.06f), new CGPoint (38.3f, 59.41f));
            path21Path.AddCurveToPoint (new CGPoint (36.93f, 65.72f), new CGPoint (37.34f, 62.39f), new CGPoint (36.96f, 64.07f));
            path21Path.AddCurveToPoint (new CGPoint (38.18f, 70.53f), new CGPoint (36.89f, 67.37f), new CGPoint (37.2f, 69.08f));
            path21Path.AddCurveToPoint (new CGPoint (39.99f, 70.87f), new CGPoint (38.59f, 71.12f), new CGPoint (39.4f, 71.27f));
            path21Path.AddCurveToPoint (new CGPoint (40.33f, 69.06f), new CGPoint (40.58f, 70.47f), new CGPoint (40.73f, 69.66f));
            path21Path.AddCurveToPoint (new CGPoint (39.53f, 65.78f), new CGPoint (39.75f, 68.21f), new CGPoint (39.5f, 67.1f));
            path21Path.AddCurveToPoint (new CGPoint (40.29f, 61.7f), new CGPoint (39.55f, 64.46f), new CGPoint (39.86f, 63.05f));
            path21Path.AddCurveToPoint (new CGPoint (41.74f, 58.27f), new CGPoint (40.72f, 60.37f), new CGPoint (41.27f, 59.16f));
            path21Path.AddCurveToPoint (new CGPoint (42.33f, 57.25f), new CGPoint (41.97f, 57.83f), new CGPoint (42.18f, 57.48f));
            path21Path.AddCurveToPoint (new CGPoint (42.46f, 57.07f), new CGPoint (42.39f, 57.17f), new CGPoint (42.43f, 57.11f));
            path21Path.ClosePath ();
            path21Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path21Path.Fill ();
            // The pole is a 2.6-wide capsule slanting from about (44, 68.6) under the canopy down
            // to about (49.9, 88.9). Its lower end reaches the gap between the two ground lines.
            UIBezierPath path22Path = new UIBezierPath ();
            path22Path.MoveTo (new CGPoint (44.45f, 68.14f));
            path22Path.AddCurveToPoint (new CGPoint (46.05f, 69.06f), new CGPoint (45.14f, 67.96f), new CGPoint (45.86f, 68.36f));
            path22Path.AddLineTo (new CGPoint (51.14f, 87.81f));
            path22Path.AddCurveToPoint (new CGPoint (50.22f, 89.4f), new CGPoint (51.32f, 88.5f), new CGPoint (50.91f, 89.22f));
            path22Path.AddCurveToPoint (new CGPoint (48.63f, 88.49f), new CGPoint (49.53f, 89.59f), new CGPoint (48.81f, 89.18f));
            path22Path.AddLineTo (new CGPoint (43.54f, 69.74f));
            path22Path.AddCurveToPoint (new CGPoint (44.45f, 68.14f), new CGPoint (43.35f, 69.05f), new CGPoint (43.76f, 68.33f));
            path22Path.ClosePath ();
            path22Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path22Path.Fill ();
            // Right ground line, a thin curved band from about (51.7, 84.7) that rises to end near
            // (111.4, 90.8), with rounded ends.
            UIBezierPath path23Path = new UIBezierPath ();
            path23Path.MoveTo (new CGPoint (80.85f, 86.15f));
            path23Path.AddCurveToPoint (new CGPoint (53.08f, 85.92f), new CGPoint (70.06f, 85.43f), new CGPoint (59.5f, 85.57f));
            path23Path.AddCurveToPoint (new CGPoint (51.71f, 84.7f), new CGPoint (52.36f, 85.96f), new CGPoint (51.75f, 85.41f));
            path23Path.AddCurveToPoint (new CGPoint (52.94f, 83.33f), new CGPoint (51.67f, 83.98f), new CGPoint (52.22f, 83.37f));
            path23Path.AddCurveToPoint (new CGPoint (81.02f, 83.55f), new CGPoint (59.45f, 82.97f), new CGPoint (70.12f, 82.82f));
            path23Path.AddCurveToPoint (new CGPoint (110.74f, 89.08f), new CGPoint (91.88f, 84.28f), new CGPoint (103.14f, 85.88f));
            path23Path.AddCurveToPoint (new CGPoint (111.43f, 90.79f), new CGPoint (111.4f, 89.36f), new CGPoint (111.71f, 90.12f));
            path23Path.AddCurveToPoint (new CGPoint (109.72f, 91.48f), new CGPoint (111.15f, 91.45f), new CGPoint (110.39f, 91.76f));
            path23Path.AddCurveToPoint (new CGPoint (80.85f, 86.15f), new CGPoint (102.56f, 88.45f), new CGPoint (91.67f, 86.87f));
            path23Path.ClosePath ();
            path23Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path23Path.Fill ();
            // Left ground line, a thin curved band from about (18.1, 89.6) to (46.8, 85.3). It
            // stops short of the right line's start at x 51.71, and the pole's foot sits in that
            // gap.
            UIBezierPath path24Path = new UIBezierPath ();
            path24Path.MoveTo (new CGPoint (46.76f, 85.27f));
            path24Path.AddCurveToPoint (new CGPoint (45.56f, 86.66f), new CGPoint (46.81f, 85.99f), new CGPoint (46.27f, 86.61f));
            path24Path.AddCurveToPoint (new CGPoint (19.66f, 90.65f), new CGPoint (37.54f, 87.23f), new CGPoint (25.94f, 89.37f));
            path24Path.AddCurveToPoint (new CGPoint (18.12f, 89.64f), new CGPoint (18.95f, 90.8f), new CGPoint (18.27f, 90.34f));
            path24Path.AddCurveToPoint (new CGPoint (19.14f, 88.11f), new CGPoint (17.98f, 88.94f), new CGPoint (18.43f, 88.25f));
            path24Path.AddCurveToPoint (new CGPoint (45.38f, 84.06f), new CGPoint (25.42f, 86.82f), new CGPoint (37.17f, 84.65f));
            path24Path.AddCurveToPoint (new CGPoint (46.76f, 85.27f), new CGPoint (46.09f, 84.01f), new CGPoint (46.71f, 84.55f));
            path24Path.ClosePath ();
            path24Path.UsesEvenOddFillRule = true;
            iconNavyBlue.SetFill ();
            path24Path.Fill ();
            // Closes the group opened after the save; everything drawn since then is composited
            // onto the context now, under the clip that was active when the layer began.
            context.EndTransparencyLayer ();
            
            // Pops the state saved before the layer, removing the 130 by 130 clip. It must follow
            // EndTransparencyLayer, because the layer was begun inside that saved state.
            context.RestoreState ();
            
            
            // Pops the first saved state, undoing the translate and scale so the caller's context
            // returns to its original transform. Removing it would shift and scale anything the
            // caller draws afterwards.
            context.RestoreState ();
		}

		#endregion
	}
}

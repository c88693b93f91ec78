// Stands in for UIKit's colours, fonts, images and drawing: UIColor, UIFont, UIImage, UIGraphics, UIBezierPath, UIEdgeInsets.
// Drawing keeps its state and paths and paints nothing; images made from a context have its size and scale.
using CoreGraphics;
using Foundation;

namespace UIKit
{
	public struct UIEdgeInsets : IEquatable<UIEdgeInsets>
	{
		public nfloat Top;
		public nfloat Left;
		public nfloat Bottom;
		public nfloat Right;

		public UIEdgeInsets(nfloat top, nfloat left, nfloat bottom, nfloat right)
		{
			Top = top;
			Left = left;
			Bottom = bottom;
			Right = right;
		}

		public static readonly UIEdgeInsets Zero;

		public CGRect InsetRect(CGRect rect) => new CGRect(rect.X + Left, rect.Y + Top, rect.Width - Left - Right, rect.Height - Top - Bottom);

		public static bool operator ==(UIEdgeInsets a, UIEdgeInsets b) => a.Equals(b);
		public static bool operator !=(UIEdgeInsets a, UIEdgeInsets b) => !a.Equals(b);
		public bool Equals(UIEdgeInsets other) => Top == other.Top && Left == other.Left && Bottom == other.Bottom && Right == other.Right;
		public override bool Equals(object obj) => obj is UIEdgeInsets other && Equals(other);
		public override int GetHashCode() => HashCode.Combine(Top, Left, Bottom, Right);
	}

	public class UIColor : NSObject
	{
		public UIColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
		{
			r = red;
			g = green;
			b = blue;
			a = alpha;
		}

		readonly nfloat r, g, b, a;

		public static UIColor FromRGBA(nfloat red, nfloat green, nfloat blue, nfloat alpha) => new UIColor(red, green, blue, alpha);
		public static UIColor FromRGB(nfloat red, nfloat green, nfloat blue) => new UIColor(red, green, blue, 1);
		public static UIColor FromRGBA(int red, int green, int blue, int alpha) => new UIColor(red / 255f, green / 255f, blue / 255f, alpha / 255f);
		public static UIColor FromRGB(int red, int green, int blue) => FromRGBA(red, green, blue, 255);
		public static UIColor FromWhiteAlpha(nfloat white, nfloat alpha) => new UIColor(white, white, white, alpha);

		public static UIColor White => FromWhiteAlpha(1, 1);
		public static UIColor Black => FromWhiteAlpha(0, 1);
		public static UIColor Clear => FromWhiteAlpha(0, 0);
		public static UIColor LightGray => FromWhiteAlpha(2 / 3f, 1);
		public static UIColor DarkGray => FromWhiteAlpha(1 / 3f, 1);
		public static UIColor Gray => FromWhiteAlpha(0.5f, 1);
		public static UIColor Red => FromRGB(1f, 0f, 0f);
		public static UIColor Green => FromRGB(0f, 1f, 0f);
		public static UIColor Blue => FromRGB(0f, 0f, 1f);
		// The light appearance of the system's dynamic colours.
		public static UIColor Label => Black;
		public static UIColor SecondaryLabel => FromRGBA(60 / 255f, 60 / 255f, 67 / 255f, 0.6f);
		public static UIColor SystemBackground => White;
		public static UIColor SystemGroupedBackground => FromRGB(242 / 255f, 242 / 255f, 247 / 255f);

		public UIColor ColorWithAlpha(nfloat alpha) => new UIColor(r, g, b, alpha);

		public CGColor CGColor => new CGColor(r, g, b, a);

		public void GetRGBA(out nfloat red, out nfloat green, out nfloat blue, out nfloat alpha)
		{
			red = r;
			green = g;
			blue = b;
			alpha = a;
		}

		// Makes this the fill colour of the current drawing context.
		public virtual void SetFill() => UIGraphics.GetCurrentContext()?.SetFillColor(CGColor);

		public virtual void SetStroke() => UIGraphics.GetCurrentContext()?.SetStrokeColor(CGColor);

		public override bool Equals(object obj) => obj is UIColor other && r == other.r && g == other.g && b == other.b && a == other.a;

		public override int GetHashCode() => HashCode.Combine(r, g, b, a);

		public override string ToString() => $"UIExtendedSRGBColorSpace {r} {g} {b} {a}";
	}

	public enum UIFontDescriptorSystemDesign
	{
		Default,
		Rounded,
		Serif,
		Monospaced,
	}

	public class UIFontDescriptor : NSObject
	{
		public UIFontDescriptor(string family, nfloat pointSize, UIFontDescriptorSystemDesign design, UIFontWeight weight)
		{
			Family = family;
			PointSize = pointSize;
			Design = design;
			Weight = weight;
		}

		public string Family { get; }
		public nfloat PointSize { get; }
		public UIFontDescriptorSystemDesign Design { get; }
		public UIFontWeight Weight { get; }

		public UIFontDescriptor CreateWithDesign(UIFontDescriptorSystemDesign design) => new UIFontDescriptor(Family, PointSize, design, Weight);
	}

	public enum UIFontWeight
	{
		Regular,
		Medium,
		Semibold,
		Bold,
	}

	public class UIFont : NSObject
	{
		UIFont(UIFontDescriptor descriptor)
		{
			FontDescriptor = descriptor;
		}

		public UIFontDescriptor FontDescriptor { get; }
		public string Name => FontDescriptor.Family + (FontDescriptor.Design == UIFontDescriptorSystemDesign.Default ? "" : "-" + FontDescriptor.Design);
		public string FamilyName => FontDescriptor.Family;
		public nfloat PointSize => FontDescriptor.PointSize;
		/// <summary>
		/// A fixed ratio of the point size; UIKit takes line height from the font's own metrics.
		/// </summary>
		public nfloat LineHeight => PointSize * 1.2f;

		public static UIFont SystemFontOfSize(nfloat size) => SystemFontOfSize(size, UIFontWeight.Regular);

		public static UIFont SystemFontOfSize(nfloat size, UIFontWeight weight) => new UIFont(new UIFontDescriptor(".SFUI", size, UIFontDescriptorSystemDesign.Default, weight));

		public static UIFont BoldSystemFontOfSize(nfloat size) => SystemFontOfSize(size, UIFontWeight.Bold);

		public static UIFont FromName(string name, nfloat size) => new UIFont(new UIFontDescriptor(name, size, UIFontDescriptorSystemDesign.Default, UIFontWeight.Regular));

		public static UIFont FromDescriptor(UIFontDescriptor descriptor, nfloat pointSize) =>
			new UIFont(new UIFontDescriptor(descriptor.Family, pointSize > 0 ? pointSize : descriptor.PointSize, descriptor.Design, descriptor.Weight));

		public UIFont WithSize(nfloat size) => FromDescriptor(FontDescriptor, size);
	}

	public enum UIImageRenderingMode : long
	{
		Automatic,
		AlwaysOriginal,
		AlwaysTemplate,
	}

	public enum UIImageResizingMode : long
	{
		Tile,
		Stretch,
	}

	public class UIImage : NSObject
	{
		public UIImage(NSData data)
		{
			// The data is not decoded, so Size stays empty and Scale stays 1; UIKit reads both
			// from the image data.
			Data = data;
		}

		internal UIImage(CGSize size, nfloat scale)
		{
			Size = size;
			Scale = scale;
		}

		UIImage(UIImage source)
		{
			Data = source.Data;
			Size = source.Size;
			Scale = source.Scale;
			RenderingMode = source.RenderingMode;
			CapInsets = source.CapInsets;
			ResizingMode = source.ResizingMode;
		}

		public NSData Data { get; }
		public CGSize Size { get; }
		public nfloat Scale { get; } = 1;
		public UIImageRenderingMode RenderingMode { get; private set; }
		public UIEdgeInsets CapInsets { get; private set; }
		public UIImageResizingMode ResizingMode { get; private set; }

		public static UIImage FromBundle(string name)
		{
			var path = System.IO.Path.Combine(NSBundle.MainBundle.BundlePath, name);
			// Only a file named exactly so in the bundle folder is found; UIKit also searches
			// asset catalogs and tries scale suffixes and a default png extension.
			return File.Exists(path) ? new UIImage(NSData.FromFile(path)) : null;
		}

		public UIImage ImageWithRenderingMode(UIImageRenderingMode renderingMode) => new UIImage(this) { RenderingMode = renderingMode };

		public UIImage CreateResizableImage(UIEdgeInsets capInsets, UIImageResizingMode resizingMode) =>
			new UIImage(this) { CapInsets = capInsets, ResizingMode = resizingMode };

		/// <summary>
		/// Both return the stored bytes unencoded, null for images made from a context; UIKit
		/// encodes the image as PNG or JPEG.
		/// </summary>
		public NSData AsPNG() => Data;

		public NSData AsJPEG() => Data;

		// The device's photo album: a Photos folder under the device's folder, one file a saved image.
		public void SaveToPhotosAlbum(Action<UIImage, NSError> status)
		{
			var album = Directory.CreateDirectory(Path.Combine(Microsoft.Maui.Platform.DeviceEssentials.Home, "Photos")).FullName;
			Data?.Save(Path.Combine(album, $"IMG_{Guid.NewGuid():N}.jpg"), false);
			status?.Invoke(this, null);
		}
	}

	public static class UIGraphics
	{
		[ThreadStatic]
		static Stack<CGContext> contexts;

		static Stack<CGContext> Contexts => contexts ??= new Stack<CGContext>();

		public static CGContext GetCurrentContext() => Contexts.Count > 0 ? Contexts.Peek() : null;

		public static void BeginImageContextWithOptions(CGSize size, bool opaque, nfloat scale) =>
			Contexts.Push(new CGContext(size, scale > 0 ? scale : UIScreen.MainScreen.Scale));

		public static void BeginImageContext(CGSize size) => BeginImageContextWithOptions(size, false, 1);

		public static UIImage GetImageFromCurrentImageContext()
		{
			var context = GetCurrentContext();
			return context == null ? null : new UIImage(context.Size, context.Scale);
		}

		public static void EndImageContext()
		{
			if (Contexts.Count > 0)
			{
				Contexts.Pop();
			}
		}

		// Lets a view's Draw run inside a context of its size.
		public static void PushContext(CGContext context) => Contexts.Push(context);

		public static void PopContext() => EndImageContext();
	}

	public class UIBezierPath : NSObject
	{
		readonly List<(string element, CGPoint[] points)> elements = new();

		public bool UsesEvenOddFillRule { get; set; }
		public nfloat LineWidth { get; set; } = 1;
		public CGPoint CurrentPoint { get; private set; }
		public bool Empty => elements.Count == 0;
		public int ElementCount => elements.Count;

		public void MoveTo(CGPoint point) => Add("move", point);
		public void AddLineTo(CGPoint point) => Add("line", point);
		public void AddCurveToPoint(CGPoint endPoint, CGPoint controlPoint1, CGPoint controlPoint2) => Add("curve", controlPoint1, controlPoint2, endPoint);
		public void AddQuadCurveToPoint(CGPoint endPoint, CGPoint controlPoint) => Add("quad", controlPoint, endPoint);

		public void ClosePath()
		{
			elements.Add(("close", Array.Empty<CGPoint>()));
			var start = elements.LastOrDefault(e => e.element == "move").points;
			if (start != null && start.Length > 0)
			{
				CurrentPoint = start[0];
			}
		}

		void Add(string element, params CGPoint[] points)
		{
			elements.Add((element, points));
			CurrentPoint = points[points.Length - 1];
		}

		// The box around every point of the path (control points included).
		public CGRect Bounds
		{
			get
			{
				var points = elements.SelectMany(e => e.points).ToList();
				if (points.Count == 0)
				{
					return CGRect.Empty;
				}
				var minX = points.Min(p => p.X);
				var minY = points.Min(p => p.Y);
				return new CGRect(minX, minY, points.Max(p => p.X) - minX, points.Max(p => p.Y) - minY);
			}
		}

		public void Fill() => UIGraphics.GetCurrentContext()?.RecordFill();

		/// <summary>
		/// Does nothing, not even record a stroke as Fill does; UIKit strokes the path in the
		/// current context.
		/// </summary>
		public void Stroke()
		{
		}

		/// <summary>
		/// Does nothing; UIKit intersects the current context's clipping region with the path.
		/// </summary>
		public void AddClip()
		{
		}

		public static UIBezierPath FromRect(CGRect rect)
		{
			var path = new UIBezierPath();
			path.MoveTo(new CGPoint(rect.X, rect.Y));
			path.AddLineTo(new CGPoint(rect.X + rect.Width, rect.Y));
			path.AddLineTo(new CGPoint(rect.X + rect.Width, rect.Y + rect.Height));
			path.AddLineTo(new CGPoint(rect.X, rect.Y + rect.Height));
			path.ClosePath();
			return path;
		}

		public static UIBezierPath FromOval(CGRect rect)
		{
			// Four quarter arcs, each a cubic curve (control distance 0.5523 of the radius).
			const double k = 0.5523;
			var cx = (double)rect.X + rect.Width / 2;
			var cy = (double)rect.Y + rect.Height / 2;
			var rx = (double)rect.Width / 2;
			var ry = (double)rect.Height / 2;
			var path = new UIBezierPath();
			path.MoveTo(new CGPoint(cx + rx, cy));
			path.AddCurveToPoint(new CGPoint(cx, cy + ry), new CGPoint(cx + rx, cy + k * ry), new CGPoint(cx + k * rx, cy + ry));
			path.AddCurveToPoint(new CGPoint(cx - rx, cy), new CGPoint(cx - k * rx, cy + ry), new CGPoint(cx - rx, cy + k * ry));
			path.AddCurveToPoint(new CGPoint(cx, cy - ry), new CGPoint(cx - rx, cy - k * ry), new CGPoint(cx - k * rx, cy - ry));
			path.AddCurveToPoint(new CGPoint(cx + rx, cy), new CGPoint(cx + k * rx, cy - ry), new CGPoint(cx + rx, cy - k * ry));
			path.ClosePath();
			return path;
		}

		public static UIBezierPath FromRoundedRect(CGRect rect, nfloat cornerRadius)
		{
			var r = (double)nfloat.Min(cornerRadius, nfloat.Min(rect.Width, rect.Height) / 2);
			double x = rect.X, y = rect.Y, w = rect.Width, h = rect.Height;
			var path = new UIBezierPath();
			path.MoveTo(new CGPoint(x + r, y));
			path.AddLineTo(new CGPoint(x + w - r, y));
			path.AddQuadCurveToPoint(new CGPoint(x + w, y + r), new CGPoint(x + w, y));
			path.AddLineTo(new CGPoint(x + w, y + h - r));
			path.AddQuadCurveToPoint(new CGPoint(x + w - r, y + h), new CGPoint(x + w, y + h));
			path.AddLineTo(new CGPoint(x + r, y + h));
			path.AddQuadCurveToPoint(new CGPoint(x, y + h - r), new CGPoint(x, y + h));
			path.AddLineTo(new CGPoint(x, y + r));
			path.AddQuadCurveToPoint(new CGPoint(x + r, y), new CGPoint(x, y));
			path.ClosePath();
			return path;
		}
	}
}

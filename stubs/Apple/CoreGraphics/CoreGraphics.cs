// Stands in for CoreGraphics: geometry (CGPoint, CGSize, CGRect, CGAffineTransform), CGColor and CGContext.
// A context keeps its state (transform stack, fill colour, transparency layers) and draws nothing.
namespace CoreGraphics
{
	public struct CGPoint : IEquatable<CGPoint>
	{
		public nfloat X;
		public nfloat Y;

		public CGPoint(nfloat x, nfloat y)
		{
			X = x;
			Y = y;
		}

		public CGPoint(double x, double y) : this((nfloat)x, (nfloat)y) { }
		public CGPoint(float x, float y) : this((nfloat)x, (nfloat)y) { }

		public static readonly CGPoint Empty;
		public bool IsEmpty => X == 0 && Y == 0;

		public static bool operator ==(CGPoint a, CGPoint b) => a.X == b.X && a.Y == b.Y;
		public static bool operator !=(CGPoint a, CGPoint b) => !(a == b);
		public bool Equals(CGPoint other) => this == other;
		public override bool Equals(object obj) => obj is CGPoint other && this == other;
		public override int GetHashCode() => HashCode.Combine(X, Y);
		public override string ToString() => $"{{X={X}, Y={Y}}}";
	}

	public struct CGSize : IEquatable<CGSize>
	{
		public nfloat Width;
		public nfloat Height;

		public CGSize(nfloat width, nfloat height)
		{
			Width = width;
			Height = height;
		}

		public CGSize(double width, double height) : this((nfloat)width, (nfloat)height) { }
		public CGSize(float width, float height) : this((nfloat)width, (nfloat)height) { }

		public static readonly CGSize Empty;
		public bool IsEmpty => Width == 0 && Height == 0;

		public static bool operator ==(CGSize a, CGSize b) => a.Width == b.Width && a.Height == b.Height;
		public static bool operator !=(CGSize a, CGSize b) => !(a == b);
		public bool Equals(CGSize other) => this == other;
		public override bool Equals(object obj) => obj is CGSize other && this == other;
		public override int GetHashCode() => HashCode.Combine(Width, Height);
		public override string ToString() => $"{{Width={Width}, Height={Height}}}";
	}

	public struct CGRect : IEquatable<CGRect>
	{
		nfloat x, y, width, height;

		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public CGRect(double x, double y, double width, double height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
		public CGRect(float x, float y, float width, float height) : this((nfloat)x, (nfloat)y, (nfloat)width, (nfloat)height) { }
		public CGRect(CGPoint location, CGSize size) : this(location.X, location.Y, size.Width, size.Height) { }

		public static readonly CGRect Empty;

		public nfloat X { get => x; set => x = value; }
		public nfloat Y { get => y; set => y = value; }
		public nfloat Width { get => width; set => width = value; }
		public nfloat Height { get => height; set => height = value; }

		public CGPoint Location { get => new CGPoint(x, y); set { x = value.X; y = value.Y; } }
		public CGSize Size { get => new CGSize(width, height); set { width = value.Width; height = value.Height; } }

		public nfloat Left => nfloat.Min(x, x + width);
		public nfloat Top => nfloat.Min(y, y + height);
		public nfloat Right => nfloat.Max(x, x + width);
		public nfloat Bottom => nfloat.Max(y, y + height);
		public nfloat GetMinX() => Left;
		public nfloat GetMinY() => Top;
		public nfloat GetMaxX() => Right;
		public nfloat GetMaxY() => Bottom;
		public nfloat GetMidX() => (Left + Right) / 2;
		public nfloat GetMidY() => (Top + Bottom) / 2;
		public bool IsEmpty => width == 0 || height == 0;

		// The same rectangle with a non-negative width and height.
		public CGRect Standardize() => new CGRect(Left, Top, nfloat.Abs(width), nfloat.Abs(height));

		public CGRect Inset(nfloat dx, nfloat dy) => new CGRect(x + dx, y + dy, width - 2 * dx, height - 2 * dy);

		public bool Contains(CGPoint point) => point.X >= Left && point.X < Right && point.Y >= Top && point.Y < Bottom;

		public bool IntersectsWith(CGRect other) => Left < other.Right && other.Left < Right && Top < other.Bottom && other.Top < Bottom;

		public static bool operator ==(CGRect a, CGRect b) => a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
		public static bool operator !=(CGRect a, CGRect b) => !(a == b);
		public bool Equals(CGRect other) => this == other;
		public override bool Equals(object obj) => obj is CGRect other && this == other;
		public override int GetHashCode() => HashCode.Combine(x, y, width, height);
		public override string ToString() => $"{{X={x},Y={y},Width={width},Height={height}}}";
	}

	public struct CGAffineTransform
	{
		public nfloat A, B, C, D, Tx, Ty;

		public CGAffineTransform(nfloat a, nfloat b, nfloat c, nfloat d, nfloat tx, nfloat ty)
		{
			A = a; B = b; C = c; D = d; Tx = tx; Ty = ty;
		}

		public static CGAffineTransform MakeIdentity() => new CGAffineTransform(1, 0, 0, 1, 0, 0);
		public static CGAffineTransform MakeTranslation(nfloat tx, nfloat ty) => new CGAffineTransform(1, 0, 0, 1, tx, ty);
		public static CGAffineTransform MakeScale(nfloat sx, nfloat sy) => new CGAffineTransform(sx, 0, 0, sy, 0, 0);

		public static CGAffineTransform MakeRotation(nfloat angle)
		{
			var cos = (nfloat)Math.Cos(angle);
			var sin = (nfloat)Math.Sin(angle);
			return new CGAffineTransform(cos, sin, -sin, cos, 0, 0);
		}

		public bool IsIdentity => A == 1 && B == 0 && C == 0 && D == 1 && Tx == 0 && Ty == 0;

		// a then b: a point goes through a first.
		public static CGAffineTransform Multiply(CGAffineTransform a, CGAffineTransform b) => new CGAffineTransform(
			a.A * b.A + a.B * b.C, a.A * b.B + a.B * b.D,
			a.C * b.A + a.D * b.C, a.C * b.B + a.D * b.D,
			a.Tx * b.A + a.Ty * b.C + b.Tx, a.Tx * b.B + a.Ty * b.D + b.Ty);

		public CGPoint TransformPoint(CGPoint p) => new CGPoint(A * p.X + C * p.Y + Tx, B * p.X + D * p.Y + Ty);
	}

	public class CGColor
	{
		public CGColor(nfloat red, nfloat green, nfloat blue, nfloat alpha)
		{
			Components = new[] { red, green, blue, alpha };
		}

		public CGColor(nfloat red, nfloat green, nfloat blue) : this(red, green, blue, 1) { }

		public nfloat[] Components { get; }
		public nfloat Alpha => Components[3];
		public nint NumberOfComponents => Components.Length;

		/// <summary>
		/// Colours here have no colour space, so equality compares only the four components. Core
		/// Graphics' CGColorEqualToColor also requires the same colour space.
		/// </summary>
		public override bool Equals(object obj) => obj is CGColor other && Components.SequenceEqual(other.Components);
		public override int GetHashCode() => HashCode.Combine(Components[0], Components[1], Components[2], Components[3]);
	}

	public class CGContext : IDisposable
	{
		readonly Stack<(CGAffineTransform ctm, CGColor fill, CGColor stroke)> states = new();

		public CGContext(CGSize size, nfloat scale)
		{
			Size = size;
			Scale = scale;
			Ctm = CGAffineTransform.MakeScale(scale, scale);
		}

		public CGSize Size { get; }
		public nfloat Scale { get; }
		public CGAffineTransform Ctm { get; private set; }
		public CGColor FillColor { get; private set; } = new CGColor(0, 0, 0, 1);
		public CGColor StrokeColor { get; private set; } = new CGColor(0, 0, 0, 1);
		public int TransparencyLayerDepth { get; private set; }
		public int FillCount { get; private set; }

		public CGAffineTransform GetCTM() => Ctm;
		/// <summary>
		/// Only the CTM and the fill and stroke colours are saved. Core Graphics' saved graphics
		/// state also holds the clip, line width, alpha and the rest of the state.
		/// </summary>
		public void SaveState() => states.Push((Ctm, FillColor, StrokeColor));

		public void RestoreState()
		{
			if (states.Count > 0)
			{
				(Ctm, FillColor, StrokeColor) = states.Pop();
			}
		}

		public void TranslateCTM(nfloat tx, nfloat ty) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeTranslation(tx, ty), Ctm);
		public void ScaleCTM(nfloat sx, nfloat sy) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeScale(sx, sy), Ctm);
		public void RotateCTM(nfloat angle) => Ctm = CGAffineTransform.Multiply(CGAffineTransform.MakeRotation(angle), Ctm);
		public void ConcatCTM(CGAffineTransform transform) => Ctm = CGAffineTransform.Multiply(transform, Ctm);
		public void SetFillColor(CGColor color) => FillColor = color;
		public void SetStrokeColor(CGColor color) => StrokeColor = color;
		public void BeginTransparencyLayer(Foundation.NSDictionary auxiliaryInfo) => TransparencyLayerDepth++;
		public void EndTransparencyLayer() => TransparencyLayerDepth = Math.Max(0, TransparencyLayerDepth - 1);

		// A path fill is counted; nothing is drawn.
		internal void RecordFill() => FillCount++;

		/// <summary>
		/// Disposing releases nothing here, whereas a real CGContext releases its native context.
		/// </summary>
		public void Dispose()
		{
		}
	}
}

// Stands in for CoreAnimation: CALayer and CAGradientLayer hold their values and draw nothing.
using CoreGraphics;
using Foundation;

namespace CoreAnimation
{
	public class CALayer : NSObject
	{
		readonly List<CALayer> sublayers = new();

		public CGRect Frame { get; set; }
		/// <summary>
		/// Bounds here always has origin 0,0, and setting it keeps Frame's X and Y. CALayer keeps
		/// its own bounds origin and resizes around its position.
		/// </summary>
		public CGRect Bounds { get => new CGRect(0, 0, Frame.Width, Frame.Height); set => Frame = new CGRect(Frame.X, Frame.Y, value.Width, value.Height); }
		public nfloat CornerRadius { get; set; }
		public bool MasksToBounds { get; set; }
		public CGColor BackgroundColor { get; set; }
		public CGColor BorderColor { get; set; }
		public nfloat BorderWidth { get; set; }
		public float Opacity { get; set; } = 1;
		public CGColor ShadowColor { get; set; }
		public CGSize ShadowOffset { get; set; } = new CGSize(0, -3);
		public float ShadowOpacity { get; set; }
		public nfloat ShadowRadius { get; set; } = 3;
		public bool Hidden { get; set; }
		public CALayer SuperLayer { get; private set; }
		public CALayer[] Sublayers => sublayers.ToArray();

		public void AddSublayer(CALayer layer)
		{
			layer.RemoveFromSuperLayer();
			sublayers.Add(layer);
			layer.SuperLayer = this;
		}

		public void RemoveFromSuperLayer()
		{
			SuperLayer?.sublayers.Remove(this);
			SuperLayer = null;
		}
	}

	public class CAGradientLayer : CALayer
	{
		public CGPoint StartPoint { get; set; } = new CGPoint(0.5, 0);
		public CGPoint EndPoint { get; set; } = new CGPoint(0.5, 1);
		public CGColor[] Colors { get; set; }
		public Foundation.NSNumber[] Locations { get; set; }
	}
}

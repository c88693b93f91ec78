// Stands in for the iOS half of MAUI's colour conversions (Microsoft.Maui.Platform.ColorExtensions).
using Microsoft.Maui.Graphics;
using UIKit;

namespace Microsoft.Maui.Platform
{
	/// <summary>
	/// Converts MAUI colours to and from UIColor, channel by channel.
	/// </summary>
	public static class ColorExtensions
	{
		public static UIColor ToPlatform(this Color color) => new UIColor(color.Red, color.Green, color.Blue, color.Alpha);

		public static CoreGraphics.CGColor ToCGColor(this Color color) => color.ToPlatform().CGColor;

		public static Color ToColor(this UIColor color)
		{
			color.GetRGBA(out var red, out var green, out var blue, out var alpha);
			return new Color((float)red, (float)green, (float)blue, (float)alpha);
		}
	}
}

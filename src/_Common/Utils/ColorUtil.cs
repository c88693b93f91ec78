/*
 * Looks up a key in the app's resources and returns the value as a Color, or null if the key is
 * missing or holds another type.
 */
namespace LanvaNix._Common.Utils
{
	public static class ColorUtil
	{
		public static Microsoft.Maui.Graphics.Color GetColorFromResource (string resourceKey)
		{
			if (Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue (resourceKey, out object c))
				return c as Microsoft.Maui.Graphics.Color;

			return null;
		}
	}
}

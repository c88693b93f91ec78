/*
 * Declares three attached properties, Text, TextColor and BackgroundColor, that any bindable
 * object can carry. Static Get and Set pairs let XAML write them as ItemBadge.Text and so on.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanvaNix._Common
{
    public class ItemBadge
	{
        /// <summary>
        /// Defaults to an empty string, so an element without badge text reads as empty rather than
        /// null.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.CreateAttached(
				propertyName: "Text",
				returnType: typeof(string),
				declaringType: typeof(ItemBadge),
				defaultValue: string.Empty);

        /// <summary>
        /// The default colors are opaque white text on mid gray (128, 128, 128).
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.CreateAttached(
                propertyName: "TextColor",
                returnType: typeof(Color),
                declaringType: typeof(ItemBadge),
                defaultValue: Color.FromRgb(255, 255, 255));

        public static readonly BindableProperty BackgroundColorProperty =
            BindableProperty.CreateAttached(
                propertyName: "BackgroundColor",
                returnType: typeof(Color),
                declaringType: typeof(ItemBadge),
                defaultValue: Color.FromRgb(128, 128, 128));

        /// <summary>
        /// Each getter returns the property default when nothing has been set on that object.
        /// </summary>
        public static string GetText(BindableObject target) => (string)target.GetValue(TextProperty);
        public static void SetText(BindableObject view, string value) => view.SetValue(TextProperty, value);

        public static Color GetTextColor(BindableObject target) => (Color)target.GetValue(TextColorProperty);
        public static void SetTextColor(BindableObject view, Color value) => view.SetValue(TextColorProperty, value);

        public static Color GetBackgroundColor(BindableObject target) => (Color)target.GetValue(BackgroundColorProperty);
        public static void SetBackgroundColor(BindableObject view, Color value) => view.SetValue(BackgroundColorProperty, value);
    }
}

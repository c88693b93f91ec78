/*
 * Maps bound values to one of two colors, both of which can be set from XAML.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common
{
    /// <summary>Gives TrueColor for true and FalseColor otherwise.</summary>
    public class BooleanToColorConverter : BaseValueConverter
    {
        public Color TrueColor { get; set; } = Colors.Black;

        public Color FalseColor { get; set; } = Colors.Transparent;

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a boxed true picks TrueColor; false, null, or any non-bool value such as the
            // string "true" gives FalseColor.
            return value is true ? TrueColor : FalseColor;
        }
    }
}

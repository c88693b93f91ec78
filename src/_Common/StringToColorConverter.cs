/*
 * Parses a hex color string, adding a leading '#' when missing, so FF0000 and #FF0000 parse alike;
 * unparsable or non-string input yields a default-constructed Color.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Graphics;

namespace LanvaNix._Common
{
    public class StringToColorConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new Color();

            if(value is string textValue)
            {
                textValue = textValue.StartsWith('#') ? textValue : $"#{textValue}";
                Color.TryParse(textValue, out color);

                // A failed parse leaves color null, so it is reset here.
                if(color is null)
                {
                    color = new Color();
                }
            }

            return color;
        }
    }
}

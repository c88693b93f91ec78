/*
 * Yields true only for a string holding a non-whitespace character; null, empty, whitespace-only
 * or non-string input yields false.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common
{
    public class StringIsNullToIsVisibleConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is string textValue)
            {
                return !string.IsNullOrWhiteSpace(textValue);
            }

            return false;
        }
    }
}

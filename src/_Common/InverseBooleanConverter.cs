/*
 * Negates a bool; non-bool input, including null, yields false rather than true.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common
{
    public class InverseBooleanConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is bool boolValue)
            {
                return !boolValue;
            }

            return false;
        }
    }
}

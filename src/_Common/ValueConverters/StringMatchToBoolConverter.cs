/*
 * Returns the bound value unchanged, ignoring the parameter.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common.ValueConverters
{
    public class StringMatchToBoolConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

/*
 * Yields true for any non-null value and false for null, for visibility bindings.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common
{
    public class ObjectIsNullToIsVisibleConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null;
        }
    }
}

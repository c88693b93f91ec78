/*
 * Two converters that both yield true only for an int greater than zero; zero, negatives, null and
 * non-int input such as a long yield false.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common.ValueConverters
{
    public class UnreadMessageVisibilityConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int positiveValue && positiveValue > 0)
            {
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// Returns the comparison itself rather than two literals, with the same results.
    /// </summary>
    public class IsPositiveConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int number)
            {
                return number > 0;
            }

            return false;
        }
    }
}

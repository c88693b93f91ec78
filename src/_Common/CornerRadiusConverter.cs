/*
 * Bindings that derive sizes from an int by halving it with integer division; non-int input falls
 * back to a fixed value.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common
{
    public class CornerRadiusConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int intValue)
            {
                // Integer division truncates: 45 gives 22, and a double or other non-int gives 0.
                return intValue / 2;
            }

            return 0;
        }
    }

    public class PlaceholderTextSizeConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int intValue)
            {
                // 40 gives 15; non-int input gives 20.
                return intValue / 2 - 5;
            }

            return 20;
        }
    }
}

/*
 * Base for the one-way value converters. Both directions throw NotSupportedException until
 * overridden, and the derived converters here override only Convert, so binding them two-way fails
 * on write-back.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common
{
    public class BaseValueConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

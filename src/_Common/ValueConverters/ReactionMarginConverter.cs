/*
 * Sets reaction margins by sender, given as left, top, right, bottom: own messages get 8 on the
 * left, and others get 8 on the right.
 */
using System;
using System.Globalization;
using Microsoft.Maui;

namespace LanvaNix._Common.ValueConverters
{
    public class ReactionMarginConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isMyMessage)
            {
                if (isMyMessage)
                {
                    // Both cases share a negative bottom margin of 20; non-bool input gets zero on
                    // all sides.
                    return new Thickness(8, 0, 0, -20);
                }
                else
                {
                    return new Thickness(0, 0, 8, -20);
                }
            }
            return new Thickness();
        }
    }
}

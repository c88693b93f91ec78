/*
 * Builds a reaction label from a count, using the binding parameter as the text.
 */
using System;
using System.Globalization;

namespace LanvaNix._Common.ValueConverters
{
    public class ReactionCountConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is int number && parameter is string text)
            {
                // With the parameter Like, 1 gives Like and 3 gives Like 3; zero, negatives or a
                // non-string parameter give an empty string.
                if(number is 1)
                {
                    return text;
                }
                else if(number > 1)
                {
                    return $"{text} {number}";
                }
            }

            return string.Empty;
        }
    }
}

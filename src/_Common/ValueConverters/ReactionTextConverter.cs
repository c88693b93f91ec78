/*
 * Shows the localized Unlike text when the reaction is active and Like when it is not; non-bool
 * input gives an empty string.
 */
using System;
using System.Globalization;
using LanvaNix.Resources.Strings;

namespace LanvaNix._Common.ValueConverters
{
    public class ReactionTextConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool isReactionActive)
            {
                if (isReactionActive)
                {
                    return AppResources.Unlike;
                }
                else
                {
                    return AppResources.Like;
                }
            }
            return string.Empty;
        }
    }
}

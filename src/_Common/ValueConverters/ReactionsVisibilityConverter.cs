/*
 * True only for a ReactionsViewItem whose Value collection has at least one entry; a null Value or
 * any other input yields false.
 */
using System;
using System.Globalization;
using LanvaNix.Features.Chat.Models;

namespace LanvaNix._Common.ValueConverters
{
    public class ReactionsVisibilityConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is ReactionsViewItem reaction && reaction.Value?.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}

/*
 * Aligns a chat message: true, for the user's own message, gives End; false or non-bool input
 * gives Start.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common.ValueConverters
{
    public class ChatMessageHorizontalOptionsConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is bool isMyMessage)
            {
                if(isMyMessage)
                {
                    return LayoutOptions.End;
                }
            }

            // Null input falls through to here too.
            return LayoutOptions.Start;
        }
    }
}

/*
 * Chooses a primary text color resource for a chat message by sender and theme.
 */
using System;
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common.ValueConverters
{
    public class ChatTextColorConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var textColor = new object();

            if (value is bool isMyMessage)
            {
                var appTheme = Application.Current.RequestedTheme;
                // && binds tighter than ||, so an own message on Light or another sender's message
                // on Dark takes TextPrimaryDark. An Unspecified theme always falls to
                // TextPrimaryLight, unlike in ChatBubbleColorConverter.
                if (isMyMessage && appTheme == AppTheme.Light || !isMyMessage && appTheme == AppTheme.Dark)
                {
                    Application.Current.Resources.TryGetValue("TextPrimaryDark", out textColor);
                }
                else
                {
                    Application.Current.Resources.TryGetValue("TextPrimaryLight", out textColor);
                }
            }

            return textColor;
        }
    }
}

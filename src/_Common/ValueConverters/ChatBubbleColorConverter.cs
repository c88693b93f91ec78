/*
 * Picks a chat bubble color resource from the app resources by sender and theme.
 */
using System;
using System.Globalization;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common.ValueConverters
{
    public class ChatBubbleColorConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new object();

            if (value is bool isMyMessage)
            {
                // Any theme other than Light, including Unspecified, takes the Dark resource.
                var appTheme = Application.Current.RequestedTheme;
                if (isMyMessage)
                {
                    if (appTheme == AppTheme.Light)
                    {
                        // The keys are MyChatBubbleLight and MyChatBubbleDark for the user's own
                        // messages, and ChatBubbleLight and ChatBubbleDark otherwise. A missing
                        // key makes TryGetValue set color to null, which is then returned.
                        Application.Current.Resources.TryGetValue("MyChatBubbleLight", out color);
                    }
                    else
                    {
                        Application.Current.Resources.TryGetValue("MyChatBubbleDark", out color);
                    }
                }
                else
                {
                    if (appTheme == AppTheme.Light)
                    {
                        Application.Current.Resources.TryGetValue("ChatBubbleLight", out color);
                    }
                    else
                    {
                        Application.Current.Resources.TryGetValue("ChatBubbleDark", out color);
                    }

                }
            }

            // Non-bool input returns the plain object created at the start.
            return color;
        }
    }
}

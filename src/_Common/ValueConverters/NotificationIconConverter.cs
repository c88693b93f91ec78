/*
 * Maps true to the Notification image, and false, null or non-bool input to NotificationMute, both
 * read from ImageResourceManager.Instance at conversion time.
 */
using System;
using System.Globalization;
using LanvaNix.Services;

namespace LanvaNix._Common.ValueConverters
{
    public class NotificationIconConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is bool boolValue)
            {
                if(boolValue)
                {
                    return ImageResourceManager.Instance.Notification;
                }
            }

            return ImageResourceManager.Instance.NotificationMute;
        }

    }
}

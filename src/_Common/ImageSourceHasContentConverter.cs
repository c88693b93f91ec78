/*
 * Reports whether an Image control has a non-empty Source; any other input, including a bare
 * ImageSource, yields false.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common
{
    public class ImageSourceHasContentConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value is Image timeImage && timeImage?.Source != null)
            {
                return !timeImage.Source.IsEmpty;
            }

            return false;
        }
    }
}

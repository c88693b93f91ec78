/*
 * Picks the reaction background resource: ReactionSelected when selected and SurfaceLight
 * otherwise, with no theme check.
 */
using System;
using System.Globalization;
using Microsoft.Maui.Controls;

namespace LanvaNix._Common.ValueConverters
{
    public class ReactionSelectedColorConverter : BaseValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var color = new object();

            if (value is bool isReactionSelected)
            {
                if(isReactionSelected)
                {
                    // A missing resource key makes TryGetValue set color to null, which is then
                    // returned; non-bool input returns the plain object created at the start.
                    Application.Current.Resources.TryGetValue("ReactionSelected", out color);
                }
                else
                {
                    Application.Current.Resources.TryGetValue("SurfaceLight", out color);
                }
            }

            return color;
        }
    }
}

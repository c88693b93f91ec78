/*
 * Hides the keyboard by forcing the app window to end editing, and estimates keyboard height as a
 * fixed share of screen height.
 */
using System;
using Microsoft.Maui.Devices;
using UIKit;

namespace LanvaNix.Platforms.Helper;

public static class KeyboardHelper
{
    public static void HideKeyboard()
    {
        UIApplication.SharedApplication.Delegate.GetWindow().EndEditing(true);
    }

    public static int GetKeyboardHeight()
    {
        // Pixels divided by density give points; for example 2532 / 3 = 844, and 844 times .42 =
        // 354.48, which the cast truncates to 354.
        return (int)(DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density * .42);
    }
}

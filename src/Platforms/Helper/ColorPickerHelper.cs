/*
 * Presents the system color picker over the key window's root view controller and reports each
 * selection to the caller as a MAUI Color through ColorPickerDelegate.
 */
using System;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;
using UIKit;

namespace LanvaNix.Platforms.Helper;

public class ColorPickerHelper
{
    public static void ColorPicker(Action<Color> action, Color color = null)
    {
        // Alpha is fixed at 1 and alpha editing is turned off; a null color starts the picker on
        // white.
        var colorPicker = new UIColorPickerViewController
        {
            Delegate = new ColorPickerDelegate(x => HandleColorSelection(x, action)),
            SupportsAlpha = false,
            SelectedColor = color != null ? new UIColor((nfloat)color.Red, (nfloat)color.Green, (nfloat)color.Blue, 1) : UIColor.White
        };

        var currentController = UIApplication.SharedApplication.KeyWindow.RootViewController;
        currentController.PresentViewController(colorPicker, true, null);
    }

    protected static void HandleColorSelection(UIColor color, Action<Color> action)
    {
        action.Invoke(color.ToColor());
    }
}

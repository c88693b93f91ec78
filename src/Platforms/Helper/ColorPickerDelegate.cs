/*
 * Adapts UIKit's color picker delegate to a plain callback: every DidSelectColor notification,
 * whether or not continuously is set, passes the chosen UIColor to the action given at
 * construction.
 */
using System;
using UIKit;

namespace LanvaNix.Platforms.Helper;

public class ColorPickerDelegate : UIColorPickerViewControllerDelegate
{
    private readonly Action<UIColor> colorSelectedAction;

    public ColorPickerDelegate(Action<UIColor> colorSelectedAction)
    {
        this.colorSelectedAction = colorSelectedAction;
    }

    public override void DidSelectColor(UIColorPickerViewController viewController, UIColor color, bool continuously)
    {
        colorSelectedAction.Invoke(color);
    }
}

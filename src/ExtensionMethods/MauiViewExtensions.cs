using Microsoft.Maui.Controls;
using LanvaNix.Platforms.iOS;

namespace LanvaNix.ExtensionMethods;

public static class MauiViewExtensions
{
    /// <summary>
    /// Works around wrong full-screen heights on iOS, notably after a change to landscape orientation,
    /// by setting the view's height request to the expanded view frame height, which leaves room for
    /// the toolbar height and an optional gap.
    /// </summary>
    public static bool CorrectFullScreenHeightiOSHack(this View view, float toolbarHeightInPt = 44, float gapInPt = 0)
    {
        if (view == null)
        {
            return false;
        }

        var frame = UIUtil.GetExpandedViewFrame(toolbarHeightInPt, gapInPt);
        view.HeightRequest = frame.Height;
        return true;
    }
}

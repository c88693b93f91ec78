/*
 * Flashes a label by making its text transparent for 75 ms and then restoring its color.
 */
using Microsoft.Maui.Graphics;

namespace LanvaNix.Behaviors
{
    public static class GlobalBehaviors
    {
        public async static void ButtonFlashLabel(this Label label)
        {
            // The color is captured first so the restore returns the label's own color.
            if (Colors.Transparent.Equals(label.TextColor))
                return;
            var originalColor = label.TextColor;

            label.TextColor = Colors.Transparent;
            await Task.Delay(75);
            label.TextColor = originalColor;
        }
    }
}

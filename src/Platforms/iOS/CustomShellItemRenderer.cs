/*
 * The Shell's tab bar renderer for a Shell item, made by CustomShellRenderer for the app's tabs.
 */
using Microsoft.Maui.Controls.Platform.Compatibility;

namespace LanvaNix.Platforms.iOS
{
    public class CustomShellItemRenderer : ShellItemRenderer
    {
        public CustomShellItemRenderer(IShellContext context) : base(context)
        {
        }
    }
}

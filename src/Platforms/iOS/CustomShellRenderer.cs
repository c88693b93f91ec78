/*
 * Shell renderer that swaps in CustomShellItemRenderer for every shell item, passing itself and
 * the item to it.
 */
using Maui.FixesAndWorkarounds;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Platform.Compatibility;
namespace LanvaNix.Platforms.iOS
{
    public class CustomShellRenderer : ShellWorkarounds
    {
        protected override IShellItemRenderer CreateShellItemRenderer(ShellItem item)
        {
            return new CustomShellItemRenderer(this) { ShellItem = item };
        }
    }
}

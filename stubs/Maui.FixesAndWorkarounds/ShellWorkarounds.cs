// Stands in for Maui.FixesAndWorkarounds' ShellWorkarounds: the iOS Shell renderer that the app derives its own from.
// The platform faults the package works around don't arise on the stand-in renderer, so it adds nothing to ShellRenderer.
using Microsoft.Maui.Controls.Platform.Compatibility;

namespace Maui.FixesAndWorkarounds
{
	public class ShellWorkarounds : ShellRenderer
	{
	}
}

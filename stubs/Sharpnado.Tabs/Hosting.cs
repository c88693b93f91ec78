// Stands in for Sharpnado.Tabs' app builder setup (UseSharpnadoTabs): the stand-in tabs need no handlers, so the setup
// only hands the builder on.
using Microsoft.Maui.Hosting;

namespace Sharpnado.Tabs
{
	public static class TabsAppBuilderExtensions
	{
		public static MauiAppBuilder UseSharpnadoTabs(this MauiAppBuilder builder, bool loggerEnable) => builder;
	}
}

// Stands in for the maps' app builder setup (UseMauiMaps): the stand-in map draws nothing and needs no handler, so the setup
// only hands the builder on.
namespace Microsoft.Maui.Controls.Hosting
{
	public static class MapsAppBuilderExtensions
	{
		public static Microsoft.Maui.Hosting.MauiAppBuilder UseMauiMaps(this Microsoft.Maui.Hosting.MauiAppBuilder builder) => builder;
	}
}

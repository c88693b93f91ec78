// Stands in for CommunityToolkit.Maui's app builder setup (UseMauiCommunityToolkit): the stand-in's views and behaviors need
// no handlers or services, so the setup only hands the builder on.
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
	public static class AppBuilderExtensions
	{
		public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
	}
}

// Stands in for the ads plugin's app builder setup (UseMauiMTAdmob): the stand-in banner shows no ad and needs no handler,
// so the setup only hands the builder on.
using Microsoft.Maui.Hosting;

namespace Plugin.MauiMTAdmob
{
	public static class MTAdmobAppBuilderExtensions
	{
		public static MauiAppBuilder UseMauiMTAdmob(this MauiAppBuilder builder) => builder;
	}
}

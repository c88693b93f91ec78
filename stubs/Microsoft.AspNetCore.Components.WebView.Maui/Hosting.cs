// Stands in for the Blazor web view's service setup (AddMauiBlazorWebView): the stand-in web view renders nothing and
// needs no services, so the setup only hands the services on.
namespace Microsoft.Extensions.DependencyInjection
{
	public static class BlazorWebViewServiceCollectionExtensions
	{
		public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services) => services;
	}
}

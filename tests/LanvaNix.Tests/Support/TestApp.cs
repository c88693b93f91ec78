using Akavache;
using LanvaNix.Services;
using LanvaNix.Services.Auth;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;

namespace LanvaNix.Tests.Support;

/// <summary>
/// The app's sign-in services, registered as MauiProgram registers them and pointed at the
/// in-process backend, behind the stand-in app delegate so that Locator (and so OAuthMessageHandler) finds them.
/// </summary>
public sealed class TestApp : MauiUIApplicationDelegate
{
	public ServerFixture Server { get; } = new();

	public TestApp()
	{
		var api = new ApiSetup();
		var services = new ServiceCollection();
		services.AddSingleton(BlobCache.Secure);
		services.AddSingleton(BlobCache.LocalMachine);
		services.AddSingleton(api.OAuthRefitService);
		services.AddSingleton(api.OAuthUserRefitService);
		services.AddSingleton(api.SEUserPersonaRefitService);
		services.AddSingleton<OAuthRefitProviderService>();
		services.AddSingleton<SEUserPersonaRefitProviderService>();
		services.AddSingleton<AuthenticationService, FirebaseAuthService>();
		services.AddSingleton<IFirebaseAuth, FirebaseAuthImpl>();
		Services = services.BuildServiceProvider();
	}

	public T Get<T>() => Services.GetRequiredService<T>();

	protected override MauiApp CreateMauiApp() => throw new NotSupportedException("The services are built by the test.");
}

[CollectionDefinition(Name)]
public sealed class AppCollection : ICollectionFixture<TestApp>
{
	public const string Name = "App services";
}

using System.Net;
using System.Net.Sockets;
using LanvaNix.ApiServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

namespace LanvaNix.Tests.Support;

/// <summary>
/// Starts the stand-in backend (stubs/ApiServer) in-process on a free loopback port, once per test
/// run, and points the app at it through LANVANIX_SERVER before any app class reads its roots.
/// </summary>
public sealed class ServerFixture
{
	static readonly Lazy<(WebApplication App, string Url)> server = new(Start);

	public WebApplication App => server.Value.App;

	public string Url => server.Value.Url;

	/// <summary>What the backend holds now.</summary>
	public Store Store => App.Services.GetRequiredService<Store>();

	public ServerFixture()
	{
		_ = server.Value;
	}

	static (WebApplication, string) Start()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();

		var url = $"http://127.0.0.1:{port}";
		var app = ApiServerHost.Build(["--urls", url]);
		app.StartAsync().GetAwaiter().GetResult();
		Environment.SetEnvironmentVariable("LANVANIX_SERVER", url);
		AppDomain.CurrentDomain.ProcessExit += (_, _) => app.StopAsync().GetAwaiter().GetResult();
		return (app, url);
	}
}

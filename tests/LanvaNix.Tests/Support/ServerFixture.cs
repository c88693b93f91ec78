using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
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

	/// <summary>A record of the example seed (stubs/ApiServer/seed.example.json), put in the store the first time a test asks for it.</summary>
	public JsonObject ExampleSeed(string collection, string id)
	{
		var root = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(root.FullName, "stubs", "ApiServer", "seed.example.json")))
			root = root.Parent;
		var seed = JsonNode.Parse(File.ReadAllText(Path.Combine(root.FullName, "stubs", "ApiServer", "seed.example.json")))!;
		lock (Store)
			return Store.Find(collection, id) ?? Store.Add(collection, seed[collection]!.AsArray().Single(r => J.Str(r["id"]) == id)!.DeepClone().AsObject());
	}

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

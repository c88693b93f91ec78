/*
 * Points a fixed service root at one stand-in server when the LANVANIX_SERVER environment variable
 * is set (e.g. http://127.0.0.1:5080): the root becomes $LANVANIX_SERVER/<prefix> followed by the
 * root's own path. Unset, the code's own address stays.
 */
namespace LanvaNix.Services;

public static class ServerRoot
{
	public static string For(string fixedRoot, string prefix)
	{
		var server = Environment.GetEnvironmentVariable("LANVANIX_SERVER");
		if (string.IsNullOrWhiteSpace(server))
			return fixedRoot;
		var path = new Uri(fixedRoot).AbsolutePath.TrimEnd('/') + (fixedRoot.EndsWith('/') ? "/" : "");
		return $"{server.TrimEnd('/')}/{prefix}{path}";
	}
}

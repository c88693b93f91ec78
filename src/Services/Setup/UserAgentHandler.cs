/*
 * The innermost handler of the API clients: sends every request with the app's User-Agent
 * (app name, version and build, device platform and OS version).
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;

namespace LanvaNix.Services.Setup
{
	public class UserAgentHandler : DelegatingHandler
	{
		public UserAgentHandler(HttpMessageHandler innerHandler)
			: base(innerHandler ?? new HttpClientHandler())
		{
		}

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			if (!request.Headers.UserAgent.TryParseAdd(UserAgent))
			{
				request.Headers.TryAddWithoutValidation("User-Agent", UserAgent);
			}

			return base.SendAsync(request, cancellationToken);
		}

		static string userAgent;

		protected static string UserAgent => userAgent ??= CreateUserAgent();

		static string CreateUserAgent()
		{
			var version = "1.0";
			var build = "1";
			var platform = "iOS";
			var osVersion = "0";
			try
			{
				version = AppInfo.Current?.VersionString ?? version;
				build = AppInfo.Current?.BuildString ?? build;
				platform = DeviceInfo.Current?.Platform.ToString() ?? platform;
				osVersion = DeviceInfo.Current?.VersionString ?? osVersion;
			}
			catch (Exception)
			{
				// Without the device's answers the defaults stay.
			}

			return $"{DatabaseConstants.ApplicationName}/{version}.{build} ({platform} {osVersion})";
		}
	}
}

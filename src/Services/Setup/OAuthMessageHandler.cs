/*
 * Sends the signed-in user's bearer token with each API request. When the service refuses the
 * token (401), the token is refreshed once and the request sent again with the new one; a refused
 * refresh leaves the 401 answer to the caller.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Services.Setup
{
	public class OAuthMessageHandler : DelegatingHandler
	{
		public OAuthMessageHandler(HttpMessageHandler innerHandler)
			: base(innerHandler)
		{
		}

		/// <summary>
		/// The app's authentication service; null while the app has no services.
		/// </summary>
		protected virtual AuthenticationService AuthenticationService
		{
			get
			{
				try
				{
					return Locator.GetService<AuthenticationService>();
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var auth = AuthenticationService;
			var accessToken = auth is null ? null : await auth.GetAccessTokenAsync();

			// The body may have to be sent twice.
			byte[] body = null;
			if (request.Content is not null)
			{
				body = await request.Content.ReadAsByteArrayAsync(cancellationToken);
			}

			SetBearer(request, accessToken);
			var response = await base.SendAsync(request, cancellationToken);

			if (response.StatusCode != HttpStatusCode.Unauthorized || string.IsNullOrEmpty(accessToken))
			{
				return response;
			}

			var refreshedToken = await auth.RefreshAccessTokenAsync(accessToken);
			if (string.IsNullOrEmpty(refreshedToken))
			{
				return response;
			}

			response.Dispose();
			var retry = CopyRequest(request, body);
			SetBearer(retry, refreshedToken);
			return await base.SendAsync(retry, cancellationToken);
		}

		protected static void SetBearer(HttpRequestMessage request, string accessToken)
		{
			if (!string.IsNullOrEmpty(accessToken))
			{
				request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
			}
		}

		protected static HttpRequestMessage CopyRequest(HttpRequestMessage request, byte[] body)
		{
			var copy = new HttpRequestMessage(request.Method, request.RequestUri)
			{
				Version = request.Version,
			};

			foreach (var header in request.Headers)
			{
				copy.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}

			foreach (var option in request.Options)
			{
				copy.Options.Set(new HttpRequestOptionsKey<object>(option.Key), option.Value);
			}

			if (body is not null)
			{
				copy.Content = new ByteArrayContent(body);
				foreach (var header in request.Content.Headers)
				{
					copy.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
				}
			}

			return copy;
		}
	}
}

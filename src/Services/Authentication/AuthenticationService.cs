/*
 * The app's sign-in state: signs a user in (email and password, magic link, account activation),
 * keeps the OAuth token and the user in the secure cache, refreshes the token, answers who is
 * signed in with which personas and role assignments (cached), and signs out by running the
 * registered sign-out tasks in key order before clearing the state. The hooks for the sign-in
 * provider that rides on the OAuth session are left to the subclass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Akavache;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Auth;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Model;

namespace LanvaNix.Services.Authentication
{
	public abstract class AuthenticationService
	{
		public const string TokenCacheKey = "OAuthToken";
		public const string UserCacheKey = "OAuthUser";
		public const string PermissionCacheKey = "UserPermission";

		readonly SemaphoreSlim refreshLock = new(1, 1);

		protected OAuthRefitProviderService OAuthProvider { get; }
		protected SEUserPersonaRefitProviderService PersonaProvider { get; }
		protected ISecureBlobCache SecureCache { get; }

		protected OAuthTokenResponse Token { get; set; }
		protected OAuthUser User { get; set; }

		public event AuthenticationSuccessEventHandler AuthenticationSuccess;
		public event AuthenticationErrorEventHandler AuthenticationError;
		public event LogOutSuccessEventHandler LogOutSuccess;

		/// <summary>
		/// Work that must run on sign-out while the user is still known, by key (see AuthSignOutTaskKey), lowest key first.
		/// </summary>
		public SortedDictionary<int, Func<Task>> SignOutDependentTasks { get; } = new();

		protected AuthenticationService(OAuthRefitProviderService oAuthProvider, SEUserPersonaRefitProviderService personaProvider, ISecureBlobCache secureCache)
		{
			OAuthProvider = oAuthProvider ?? throw new ArgumentNullException(nameof(oAuthProvider));
			PersonaProvider = personaProvider ?? throw new ArgumentNullException(nameof(personaProvider));
			SecureCache = secureCache ?? throw new ArgumentNullException(nameof(secureCache));
		}

		#region Provider hooks

		/// <summary>
		/// Signs in to whatever rides on the OAuth session once the user is known.
		/// </summary>
		protected abstract Task OnUserAuthenticatedAsync(OAuthUser user);

		#endregion

		#region Session

		public virtual void RestoreAuthenticationState()
		{
			Task.Run(RestoreAuthenticationStateAsync);
		}

		protected virtual async Task RestoreAuthenticationStateAsync()
		{
			try
			{
				var token = await GetTokenAsync();
				var user = await LoadUserAsync();
				if (!string.IsNullOrEmpty(token?.AccessToken) && user is not null)
				{
					await OnUserAuthenticatedAsync(user);
				}
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
			}
		}

		public virtual async Task<bool> IsAuthenticatedAsync()
		{
			var token = await GetTokenAsync();
			return !string.IsNullOrEmpty(token?.AccessToken) && await LoadUserAsync() is not null;
		}

		/// <summary>
		/// The bearer token for API calls, or null when nobody is signed in.
		/// </summary>
		public virtual async Task<string> GetAccessTokenAsync()
		{
			return (await GetTokenAsync())?.AccessToken;
		}

		/// <summary>
		/// Trades the refresh token for a new token pair after <paramref name="rejectedAccessToken"/> was refused.
		/// When another call already refreshed it, the newer token is returned without asking again.
		/// </summary>
		public virtual async Task<string> RefreshAccessTokenAsync(string rejectedAccessToken)
		{
			await refreshLock.WaitAsync();
			try
			{
				var current = await GetTokenAsync();
				if (current is null || string.IsNullOrEmpty(current.RefreshToken))
				{
					return null;
				}

				if (!string.IsNullOrEmpty(current.AccessToken) && current.AccessToken != rejectedAccessToken)
				{
					return current.AccessToken;
				}

				var refreshed = await OAuthProvider.RefreshTokenAsync(new RefreshTokenRequest
				{
					GrantType = GrantType.RefreshToken,
					RefreshToken = current.RefreshToken,
					ClientId = UsersApiConstants.ClientId,
					ClientSecret = UsersApiConstants.ClientSecret
				});

				if (string.IsNullOrEmpty(refreshed?.AccessToken))
				{
					return null;
				}

				await SaveTokenAsync(refreshed);
				return refreshed.AccessToken;
			}
			finally
			{
				refreshLock.Release();
			}
		}

		#endregion

		#region Sign in

		public virtual async Task AuthenticateUserAsync(string email, string password)
		{
			var token = await OAuthProvider.GetAccessTokenAsync(new OAuthTokenRequest
			{
				GrantType = GrantType.Password,
				Username = email?.Trim(),
				Password = password,
				ClientId = UsersApiConstants.ClientId,
				ClientSecret = UsersApiConstants.ClientSecret
			});

			await CompleteSignInAsync(token);
		}

		/// <summary>
		/// Signs in with the token of a magic link (from the app link /magic_links/{Token}).
		/// </summary>
		public virtual async Task<bool> SignInWithMagicLinkAsync(string magicLinkToken)
		{
			var token = await OAuthProvider.MagicLinkSignInAsync(new MagicLinkTokenRequest
			{
				Token = magicLinkToken,
				ClientId = UsersApiConstants.ClientId,
				ClientSecret = UsersApiConstants.ClientSecret
			});

			return await CompleteSignInAsync(token);
		}

		/// <summary>
		/// Activates a new account with the token of its activation link (/account/activate/{Token}).
		/// When the service answers with a session, the user is signed in with it.
		/// </summary>
		public virtual async Task<bool> ActivateAccountAsync(string activationToken)
		{
			var (timestamp, authKey) = CreateAuthKey();
			var response = await OAuthProvider.ActivateAccountAsync(activationToken, timestamp, authKey);
			if (response is null)
			{
				return false;
			}

			if (!string.IsNullOrEmpty(response.AccessToken))
			{
				await CompleteSignInAsync(response);
			}

			return true;
		}

		protected virtual async Task<bool> CompleteSignInAsync(OAuthTokenResponse token)
		{
			// A refused sign-in over a session ends that session as Log Out does (its sign-out tasks, LogOutSuccess).
			var hadSession = await IsAuthenticatedAsync();
			try
			{
				if (string.IsNullOrEmpty(token?.AccessToken))
				{
					throw new UnauthorizedAccessException("The sign-in was refused.");
				}

				await SaveTokenAsync(token);

				var me = await OAuthProvider.GetUserAsync();
				var user = me?.User;
				if (user is null)
				{
					throw new UnauthorizedAccessException("The signed-in user could not be read.");
				}

				User = user;
				await SecureCache.InsertObject(UserCacheKey, user);

				await OnUserAuthenticatedAsync(user);
				await RefreshUserPermissionAsync();
			}
			catch (Exception ex)
			{
				ex.ReportNonFatalException();
				await (hadSession ? LogOutAsync() : ClearStateAsync());
				AuthenticationError?.Invoke(this, new AuthenticationErrorEventArgs());
				return false;
			}

			AuthenticationSuccess?.Invoke(this, new AuthenticationSuccessEventArgs());
			return true;
		}

		#endregion

		#region Accounts

		/// <summary>
		/// The account status of an email address, or null when no account has it.
		/// </summary>
		public virtual Task<UserStatus> GetUserStatusAsync(string email)
		{
			var (timestamp, authKey) = CreateAuthKey();
			return OAuthProvider.GetUserStatusAsync(email?.Trim(), timestamp, authKey);
		}

		/// <summary>
		/// Creates the account; true when it was created and now waits for its activation email.
		/// </summary>
		public virtual async Task<bool> CreateAccountAsync(CreateUserAccountRequest request)
		{
			var (timestamp, authKey) = CreateAuthKey();
			var response = await OAuthProvider.CreateAccountAsync(request, timestamp, authKey);
			return response is not null;
		}

		public virtual Task RequestMagicLinkAsync(string email)
		{
			var (timestamp, authKey) = CreateAuthKey();
			return OAuthProvider.RequestMagicLinkAsync(email?.Trim(), timestamp, authKey);
		}

		/// <summary>
		/// The auth-timestamp and auth-key headers of the account calls: the key signs client id and timestamp with the client secret.
		/// </summary>
		protected virtual (string Timestamp, string AuthKey) CreateAuthKey()
		{
			var timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
			using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(UsersApiConstants.ClientSecret));
			var hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(UsersApiConstants.ClientId + timestamp));
			return (timestamp, Convert.ToHexString(hash).ToLowerInvariant());
		}

		#endregion

		#region User, personas and permissions

		public virtual async Task<OAuthUser> GetAuthenticatedUserAsync(bool showLogin = true)
		{
			var user = await IsAuthenticatedAsync() ? await LoadUserAsync() : null;
			if (user is null && showLogin)
			{
				_Common.Utils.Navigation.NavigateTo(Common.Routes.Instance.LoginPageRoute);
			}

			return user;
		}

		public virtual async Task<List<Persona>> GetAuthenticatedUserPersonasAsync(bool showLogin = true)
		{
			var user = await GetAuthenticatedUserAsync(showLogin);
			if (user is null)
			{
				return null;
			}

			return await PersonaProvider.GetUserPersonasByIdAsync(user.Id.ToString());
		}

		public virtual async Task<Persona> GetUserSelfPersonaAsync(bool showLogin = true)
		{
			var personas = await GetAuthenticatedUserPersonasAsync(showLogin);
			return personas?.FirstOrDefault(p => string.Equals(p.Type, SelfPersonaType, StringComparison.OrdinalIgnoreCase))
				?? personas?.FirstOrDefault();
		}

		protected const string SelfPersonaType = "self";

		/// <summary>
		/// The user's role assignments as permissions, from the cache while it holds them
		/// (RemoteConfigs.UserAssignmentsPermissionCacheTimeInHours), else from the service.
		/// </summary>
		public virtual async Task<UserPermission> GetUserPermissionAsync(bool forceRefresh = false)
		{
			var user = await GetAuthenticatedUserAsync(false);
			if (user is null)
			{
				return null;
			}

			var key = PermissionCacheKey + user.Id;
			if (!forceRefresh)
			{
				var cached = await TryGetAsync<UserPermission>(key);
				if (cached is not null)
				{
					return cached;
				}
			}

			var assignments = await OAuthProvider.GetRoleAssignmentsAsync(user.Id);
			if (assignments is null)
			{
				// The service did not answer: keep what was known.
				return await TryGetAsync<UserPermission>(key);
			}

			var permission = CreateUserPermission(assignments);
			await SecureCache.InsertObject(key, permission, TimeSpan.FromHours(_Common.RemoteConfigs.UserAssignmentsPermissionCacheTimeInHours));
			return permission;
		}

		/// <summary>
		/// Team assignments give team permissions (an admin may do everything on the team; other roles
		/// only what their name grants), organization assignments give organization permissions.
		/// </summary>
		protected virtual UserPermission CreateUserPermission(IEnumerable<OAuthRoleAssignment> assignments)
		{
			var list = assignments?.Where(a => a is not null).ToList() ?? new List<OAuthRoleAssignment>();

			return new UserPermission
			{
				TeamPermissions = list
					.Where(a => string.Equals(a.ResourceType, "team", StringComparison.OrdinalIgnoreCase) || !string.IsNullOrEmpty(a.TeamId))
					.GroupBy(a => a.TeamId ?? a.ResourceId?.ToString())
					.Select(g => new TeamPermission
					{
						TeamId = g.Key,
						IsAdmin = g.Any(IsAdminAssignment),
						CreateAndEditGamesAllowed = g.Any(a => IsAdminAssignment(a) || (a.RoleName?.Contains("game", StringComparison.OrdinalIgnoreCase) ?? false)),
						ScoreGamesAllowed = g.Any(a => IsAdminAssignment(a) || (a.RoleName?.Contains("score", StringComparison.OrdinalIgnoreCase) ?? false)),
					})
					.ToList(),
				OrganizationPermissions = list
					.Where(a => string.Equals(a.ResourceType, "organization", StringComparison.OrdinalIgnoreCase))
					.GroupBy(a => a.ResourceId?.ToString())
					.Select(g => new OrganizationPermission
					{
						OrgId = g.Key,
						IsAdmin = g.Any(IsAdminAssignment),
					})
					.ToList(),
			};
		}

		protected static bool IsAdminAssignment(OAuthRoleAssignment assignment)
		{
			var role = assignment.RoleName?.Replace("_", string.Empty);
			return assignment.IsAdmin
				|| string.Equals(role, "admin", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(role, nameof(OrganizationRole.WebsiteAdmin), StringComparison.OrdinalIgnoreCase)
				|| string.Equals(role, nameof(OrganizationRole.OrgSettingsAdmin), StringComparison.OrdinalIgnoreCase);
		}

		public virtual Task<UserPermission> RefreshUserPermissionAsync()
		{
			return GetUserPermissionAsync(true);
		}

		#endregion

		#region Log out

		public virtual async Task LogOutAsync()
		{
			foreach (var task in SignOutDependentTasks.Values.ToList())
			{
				try
				{
					await task();
				}
				catch (Exception ex)
				{
					ex.ReportNonFatalException();
				}
			}

			await ClearStateAsync();

			LogOutSuccess?.Invoke(this, new LogOutSuccessEventArgs());
		}

		protected virtual async Task ClearStateAsync()
		{
			var user = User ?? await TryGetAsync<OAuthUser>(UserCacheKey);
			Token = null;
			User = null;
			await SecureCache.Invalidate(TokenCacheKey);
			await SecureCache.Invalidate(UserCacheKey);
			if (user is not null)
			{
				await SecureCache.Invalidate(PermissionCacheKey + user.Id);
			}
		}

		#endregion

		#region Cache

		protected virtual async Task<OAuthTokenResponse> GetTokenAsync()
		{
			return Token ??= await TryGetAsync<OAuthTokenResponse>(TokenCacheKey);
		}

		protected virtual async Task<OAuthUser> LoadUserAsync()
		{
			return User ??= await TryGetAsync<OAuthUser>(UserCacheKey);
		}

		protected virtual async Task SaveTokenAsync(OAuthTokenResponse token)
		{
			Token = token;
			await SecureCache.InsertObject(TokenCacheKey, token);
		}

		protected async Task<T> TryGetAsync<T>(string key) where T : class
		{
			try
			{
				return await SecureCache.GetObject<T>(key);
			}
			catch (KeyNotFoundException)
			{
				return null;
			}
		}

		#endregion
	}
}

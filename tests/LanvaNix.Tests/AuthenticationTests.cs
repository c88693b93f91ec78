/*
 * Drives sign-up, activation, sign-in, token refresh, permission caching and log-out through the
 * app's authentication service from the shared test app. Results are checked both through the
 * service and directly in the backend server's store. SignUpAsync is the common setup: it creates
 * an account under a fresh random email, reads the activation token straight from the store as the
 * emailed link would carry it, and activates, which leaves that user signed in. All tests share
 * one app through the collection fixture, so each one either logs out first or signs up a new
 * user, rather than relying on the session the previous test left.
 */
using System.Reactive.Linq;
using System.Text.Json.Nodes;
using Akavache;
using LanvaNix.ApiServer;
using LanvaNix.Services;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;
using LanvaNix.Tests.Support;

namespace LanvaNix.Tests;

// Jobs A3, A5, A6, O3 and O6 through the app's authentication service and API clients against the in-process backend.
[Collection(AppCollection.Name)]
public class AuthenticationTests(TestApp app)
{
	/// <summary>
	/// The password every test account gets; the wrong-password test uses a different value of the
	/// same shape.
	/// </summary>
	const string Password = "Abcdefg1";

	AuthenticationService Auth => app.Get<AuthenticationService>();

	/// <summary>Creates an account and activates it as its email link does; the activation signs the user in.</summary>
	async Task<(string Email, OAuthUser User)> SignUpAsync(string firstName = "Ana")
	{
		// A fresh GUID per call keeps emails unique, so the Single() lookups below find only this
		// user even though the store outlives each test.
		var email = $"{Guid.NewGuid():N}@team.org";
		Assert.True(await Auth.CreateAccountAsync(new CreateUserAccountRequest
		{
			User = new() { Email = email, Password = Password, FirstName = firstName, LastName = "Lee", DateOfBirth = "1990/01/01" }
		}));

		// Single() fails the test if the user row or its activation row is missing or duplicated.
		var userId = J.S(app.Server.Store.Where("users", "email", email).Single(), "id");
		var activation = J.S(app.Server.Store.Where("activations", "userId", userId).Single(), "token");
		Assert.True(await Auth.ActivateAccountAsync(activation));

		return (email, await Auth.GetAuthenticatedUserAsync(false));
	}

	[Fact]
	public async Task Sign_up_then_activate_then_sign_in()
	{
		// Starts signed out, since an earlier test on the shared app may have left a session.
		await Auth.LogOutAsync();
		var email = $"{Guid.NewGuid():N}@team.org";
		// An unknown email yields a null status, not an error.
		Assert.Null(await Auth.GetUserStatusAsync(email));

		Assert.True(await Auth.CreateAccountAsync(new CreateUserAccountRequest
		{
			User = new() { Email = email, Password = Password, FirstName = "Ana", LastName = "Lee", DateOfBirth = "1990/01/01" }
		}));
		// Once the account exists but before activation, the status is present with
		// EmailIsValidated false.
		Assert.False((await Auth.GetUserStatusAsync(email)).EmailIsValidated);

		var userId = J.S(app.Server.Store.Where("users", "email", email).Single(), "id");
		Assert.True(await Auth.ActivateAccountAsync(J.S(app.Server.Store.Where("activations", "userId", userId).Single(), "token")));
		Assert.True((await Auth.GetUserStatusAsync(email)).EmailIsValidated);
		await Auth.LogOutAsync();

		var succeeded = false;
		// The handler is removed in finally, so it cannot outlive this test on the shared service
		// and set a later test's flag.
		AuthenticationSuccessEventHandler onSuccess = (_, _) => succeeded = true;
		Auth.AuthenticationSuccess += onSuccess;
		try
		{
			await Auth.AuthenticateUserAsync(email, Password);
		}
		finally
		{
			Auth.AuthenticationSuccess -= onSuccess;
		}

		Assert.True(succeeded);
		var user = await Auth.GetAuthenticatedUserAsync(false);
		Assert.Equal("Ana", user.FirstName);
		// The app user and the Firebase current user must share one id, so signing in to the app
		// also signed in to Firebase.
		Assert.Equal(user.Uuid, (await app.Get<IFirebaseAuth>().GetCurrentUserAsync()).Uid);
		Assert.Equal("self", (await Auth.GetUserSelfPersonaAsync(false)).Type);
	}

	[Fact]
	public async Task A_wrong_password_raises_the_error_and_signs_nobody_in()
	{
		var (email, _) = await SignUpAsync();
		// Logs out, so the wrong-password attempt starts from no session and IsAuthenticatedAsync
		// below reflects only that attempt.
		await Auth.LogOutAsync();

		var failed = false;
		AuthenticationErrorEventHandler onError = (_, _) => failed = true;
		Auth.AuthenticationError += onError;
		try
		{
			await Auth.AuthenticateUserAsync(email, "Wrong123");
		}
		finally
		{
			Auth.AuthenticationError -= onError;
		}

		Assert.True(failed);
		Assert.False(await Auth.IsAuthenticatedAsync());
	}

	[Fact]
	public async Task A_refused_token_is_refreshed_once_and_the_call_repeated()
	{
		var (_, user) = await SignUpAsync();
		var personas = app.Get<SEUserPersonaRefitProviderService>();
		var oldToken = await Auth.GetAccessTokenAsync();
		// Backdating expiresAt in the store makes the server refuse the current access token on
		// the next call.
		app.Server.Store.Where("tokens", "accessToken", oldToken).Single()["expiresAt"] = DateTime.UtcNow.AddMinutes(-1);

		// The call still succeeds: the refusal triggers one refresh, and the call is repeated with
		// the new token.
		Assert.NotEmpty(await personas.GetUserPersonasByIdAsync(user.Id.ToString()));
		var newToken = await Auth.GetAccessTokenAsync();
		Assert.NotEqual(oldToken, newToken);

		// With the refresh token gone too, the call fails instead of retrying.
		app.Server.Store.RemoveAll("tokens", t => J.S(t, "userId") == user.Id.ToString());
		// With every token row for the user gone, the refresh fails as well, so the call returns
		// null without retrying again.
		Assert.Null(await personas.GetUserPersonasByIdAsync(user.Id.ToString()));
		// The failed refresh leaves the cached access token as it was.
		Assert.Equal(newToken, await Auth.GetAccessTokenAsync());
	}

	[Fact]
	public async Task Permissions_are_cached_until_refreshed()
	{
		var (_, user) = await SignUpAsync();
		Assert.Empty((await Auth.GetUserPermissionAsync()).TeamPermissions);

		// The backend grants a team role, as it does to a team's creator.
		app.Server.Store.Add("role_assignments", new JsonObject { ["userId"] = user.Id, ["roleName"] = "admin", ["resourceType"] = "team", ["resourceId"] = 77, ["teamId"] = "77" });

		// The role added on the server is not seen yet, because the permissions still come from
		// what the first read cached.
		Assert.Empty((await Auth.GetUserPermissionAsync(false)).TeamPermissions);
		await Auth.RefreshUserPermissionAsync();
		// The team id is matched as the string "77", and the admin role name makes IsAdmin true.
		Assert.True((await Auth.GetUserPermissionAsync()).TeamPermissions.Single(p => p.TeamId == "77").IsAdmin);
	}

	[Fact]
	public async Task Log_out_runs_the_sign_out_tasks_then_clears_the_session()
	{
		await SignUpAsync();
		OAuthUser userDuringSignOut = null;
		var loggedOut = false;
		LogOutSuccessEventHandler onLogOut = (_, _) => loggedOut = true;
		// Key 1 takes a slot in the service's sign-out task dictionary; reading the user there
		// proves the task runs before the session is cleared, and the finally block frees the slot
		// on the shared service.
		Auth.SignOutDependentTasks[1] = async () => userDuringSignOut = await Auth.GetAuthenticatedUserAsync(false);
		Auth.LogOutSuccess += onLogOut;
		try
		{
			await Auth.LogOutAsync();
		}
		finally
		{
			Auth.SignOutDependentTasks.Remove(1);
			Auth.LogOutSuccess -= onLogOut;
		}

		Assert.NotNull(userDuringSignOut);
		Assert.True(loggedOut);
		Assert.False(await Auth.IsAuthenticatedAsync());
		// Afterwards nothing of the session remains: no token, no permissions, no Firebase
		// sign-in. Akavache's GetObject throws KeyNotFoundException because the token entry is
		// gone from the secure cache.
		Assert.Null(await Auth.GetAccessTokenAsync());
		Assert.Null(await Auth.GetUserPermissionAsync());
		Assert.False(await app.Get<IFirebaseAuth>().IsAuthenticatedAsync());
		await Assert.ThrowsAsync<KeyNotFoundException>(async () => await BlobCache.Secure.GetObject<OAuthTokenResponse>(AuthenticationService.TokenCacheKey));
	}
}

/*
 * The start (job A1) and sign-in (jobs A2, A3), with the app started as Program.Main starts it against the in-process
 * backend: it routes by sign-in state, every page that MauiProgram registers opens without a XAML or missing-resource
 * error, and a user signs in through the login pages.
 */
using LanvaNix.ApiServer;
using ServerJson = LanvaNix.ApiServer.J;
using LanvaNix.Features;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Tests.Support;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;

namespace LanvaNix.Tests;

/// <summary>
/// The one backend is shared by all tests in this class, so tests that need a user create their own
/// account.
/// </summary>
public class StartTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public StartTests(ServerFixture server) => this.server = server;

	[Fact]
	public async Task A_fresh_start_routes_to_the_login_page()
	{
		// Clears any session an earlier test stored, so the start sees no signed-in user.
		AppHost.ForgetSession();
		using var app = await AppHost.StartAsync(server.Url);

		await app.WaitForLocationAsync("//login");
		Assert.IsType<LoginPage>(await app.CurrentPageAsync());
	}

	[Fact]
	public async Task A_start_with_a_stored_session_routes_to_home()
	{
		var email = await Session.CreateAccountAsync(server);
		// The first run signs in and stores the session, then is disposed, so the second start can
		// only reach home through the stored session.
		using (var first = await AppHost.StartAsync(server.Url))
		{
			await first.Get<AuthenticationService>().AuthenticateUserAsync(email, Session.Password);
			await first.WaitForLocationAsync("//home/team");
		}

		using var app = await AppHost.StartAsync(server.Url);

		await app.WaitForLocationAsync("//home/team");
		Assert.IsType<TeamListPage>(await app.CurrentPageAsync());
	}

	[Fact]
	public async Task Every_page_that_MauiProgram_registers_opens()
	{
		using var app = await AppHost.StartAsync(server.Url);
		var isService = app.Get<IServiceProviderIsService>();
		// Page types are found by reflection and kept only if the container can resolve them, that
		// is, the ones MauiProgram registered.
		var pageTypes = typeof(App).Assembly.GetTypes()
			.Where(t => typeof(Page).IsAssignableFrom(t) && !t.IsAbstract && isService.IsService(t))
			.ToList();

		var failures = new List<string>();
		foreach (var type in pageTypes)
		{
			// Each page is resolved on the UI thread. Failures are collected instead of thrown, so
			// one run reports every page that fails.
			var error = await app.OnUiAsync(() =>
			{
				try
				{
					app.Services.GetRequiredService(type);
					return null;
				}
				catch (Exception e)
				{
					return $"{type.Name}: {e.GetBaseException().Message}";
				}
			});
			if (error != null)
			{
				failures.Add(error);
			}
		}

		// The count floor keeps the test from passing with nothing checked if the filter above
		// matches no types.
		Assert.True(pageTypes.Count > 40, $"{pageTypes.Count} pages registered");
		Assert.True(failures.Count == 0, string.Join(Environment.NewLine, failures));
	}

	[Fact]
	public async Task A_user_signs_in_with_email_and_password()
	{
		var email = await Session.CreateAccountAsync(server);
		AppHost.ForgetSession();
		using var app = await AppHost.StartAsync(server.Url);
		var login = await app.ViewModelAsync<LoginPage, LoginViewModel>();
		// EmailEC starts null, so the test waits for it before typing.
		await app.WaitUntilAsync(() => login.EmailEC != null, "the email entry");

		await app.OnUiAsync(() =>
		{
			login.EmailEC.EntryCellText = email;
			// Checking the email moves to the password page, which keeps the same view model; that
			// is why PasswordEC is read from login below.
			login.CheckUsersEmailCommand.Execute(null);
		});
		await app.WaitForPageAsync<LoginPasswordPage>();
		await app.WaitUntilAsync(() => login.PasswordEC != null, "the password entry");
		await app.OnUiAsync(() =>
		{
			login.PasswordEC.EntryCellText = Session.Password;
			login.TryLogInAsyncCommand.Execute(null);
		});

		await app.WaitForLocationAsync("//home/team");
		// Sign-in is also checked in the backend: the user row is found by email, and a token row
		// must exist for its id.
		var userId = ServerJson.S(server.Store.Where("users", "email", email).Single(), "id");
		Assert.NotEmpty(server.Store.Where("tokens", "userId", userId));
	}
}

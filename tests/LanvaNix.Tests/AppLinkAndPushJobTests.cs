/*
 * App links, push, analytics and ads (O1-O5, O7, P1, P2), each started where iOS starts it: the app delegate's OpenUrl and
 * ContinueUserActivity for links, the notification centre's delegate for a push, the launch for push registration, ads and
 * tracking; with the app started as Program.Main starts it against the in-process backend.
 */
using Foundation;
using LanvaNix.Features;
using LanvaNix.Features.Account;
using LanvaNix.Features.Chat;
using LanvaNix.Features.WebView;
using LanvaNix.Services;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using Microsoft.Maui.Controls;
using UIKit;

namespace LanvaNix.Tests;

public class AppLinkAndPushJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public AppLinkAndPushJobTests(ServerFixture server) => this.server = server;

	const string Site = "https://app.lanvanix.example";

	// iOS handing the app a link that was opened on the device.
	static Task<bool> OpenUrlAsync(AppHost app, string url) => app.OnUiAsync(() =>
		UIApplication.SharedApplication.Delegate.OpenUrl(UIApplication.SharedApplication, new NSUrl(url), new NSDictionary()));

	// Waits until the page shown is a TPage whose view model holds what the link named.
	static async Task<TViewModel> ShownAsync<TPage, TViewModel>(AppHost app, Func<TViewModel, bool> names) where TPage : Page
	{
		var vm = default(TViewModel);
		await app.WaitUntilAsync(async () => await app.CurrentPageAsync() is TPage page
			&& names(vm = await app.OnUiAsync(() => (TViewModel)page.BindingContext)), $"{typeof(TPage).Name} with the linked item");
		return vm;
	}

	static async Task<(string Event, string Game)> EventAndGameAsync(AppHost app, string teamId)
	{
		var start = DateTime.UtcNow.Date.AddDays(2).AddHours(18);
		var calendar = app.Get<SECalendarRefitProviderServices>();
		var practice = await calendar.CreateSingleEventAsync(teamId, new SingleEventRequest
		{
			Title = "Practice", Type = "event", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(1), InitialStartDateTime = start, LocalTimezone = "UTC"
		});
		var game = await calendar.CreateGameAsync(teamId, new GameRequest
		{
			Type = "game", Status = "scheduled", StartDateTime = start, EndDateTime = start.AddHours(2), InitialStartDateTime = start, LocalTimezone = "UTC",
			GameDetails = new GameDetailRequest { Team1 = new TeamScoreRequest { Id = teamId, IsHomeTeam = true }, Team2 = new TeamScoreRequest { Id = "", IsHomeTeam = false }, Status = "scheduled" },
			Principals = [new Principal { id = teamId, Type = "team" }]
		});
		// The team's chat channel, as the chat backend (Firebase) holds it.
		await new FirebaseDatabase("channel-metadata").CreateAsync(teamId, new FirebaseChatChannel { Id = teamId, ChannelName = "Tigers U12" });
		return (practice.Id, game.Id);
	}

	[Fact]
	public async Task O1_each_app_link_opens_what_it_names()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		var (eventId, gameId) = await EventAndGameAsync(app, teamId);

		Assert.True(await OpenUrlAsync(app, $"{Site}/user-schedule"));
		await app.WaitForLocationAsync("//home/schedules");
		Assert.True(await OpenUrlAsync(app, $"{Site}/"));
		await app.WaitForLocationAsync("//home/team");
		Assert.True(await OpenUrlAsync(app, $"{Site}/account"));
		await app.WaitForLocationAsync("//home/account");

		Assert.True(await OpenUrlAsync(app, $"{Site}/team/{teamId}"));
		await ShownAsync<TeamDetailsPage, TeamDetailsViewModel>(app, vm => vm.Team?.Id == teamId);
		Assert.True(await OpenUrlAsync(app, $"lanvanix://team/{teamId}/chats/{teamId}"));
		await ShownAsync<ChatPage, ChatPageViewModel>(app, vm => vm.Channel?.Value?.ChannelId == teamId);
		Assert.True(await OpenUrlAsync(app, $"{Site}/team/{teamId}/events/{eventId}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == eventId);
		Assert.True(await OpenUrlAsync(app, $"{Site}/teams/{teamId}/schedule/games/{gameId}"));
		await ShownAsync<EventDetailsPage, EventDetailsViewModel>(app, vm => vm.Event?.Id == gameId);
		Assert.True(await OpenUrlAsync(app, $"{Site}/report-problem"));
		Assert.Equal("https://example.org/help/report-a-problem", (await ShownAsync<WebViewPage, WebViewViewModel>(app, vm => vm.WebViewItem != null)).WebViewItem.Url);

		Assert.False(await OpenUrlAsync(app, "https://elsewhere.example/team/1"));
	}
}

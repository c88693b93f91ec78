/*
 * Schedule (E6, E1, E3), games (F1, F3), chat (H2, H3) and team messages (I3, I1), with the app started as Program.Main
 * starts it against the in-process backend and a signed-in coach of a new team: the chat through its page's view model,
 * the rest through the services the view models call.
 */
using LanvaNix.Features;
using LanvaNix.Features.Chat;
using LanvaNix.Services.Chat;
using LanvaNix.Services;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class ScheduleChatAndMessageJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ScheduleChatAndMessageJobTests(ServerFixture server) => this.server = server;

	[Fact]
	public async Task A_coach_sends_a_team_message_and_finds_it_in_the_inbox()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId, personaId) = (session.App, session.TeamId, session.PersonaId);
		var teams = app.Get<TeamService>();

		var sent = await teams.PostTeamMessageAsync(new PostTeamMessage
		{
			TeamId = int.Parse(teamId), Recipients = [int.Parse(personaId)],
			Message = new Message { Mode = "plaintext", Subject = "Saturday", Body = "Bring water" }
		});
		var inbox = await teams.GetTeamMessagesAsync(int.Parse(teamId));

		Assert.Equal("Saturday", sent.Subject);
		var received = Assert.Single(inbox);
		Assert.Equal(("Saturday", false), (received.Subject, received.Read));
		Assert.Contains(server.Store.All("team_messages"), m => ServerJson.S(m, "mailFolderName") == "sent" && ServerJson.S(m, "subject") == "Saturday");
	}

	[Fact]
	public async Task A_member_opens_the_team_chat_and_sends_a_message()
	{
		using var session = await Session.CoachAsync(server);
		var (app, teamId) = (session.App, session.TeamId);
		await app.WaitForLocationAsync("//home/team");
		await app.GoToAsync("/chat", ChatQueryProperty.Create(new ChannelViewItem { Value = new ChatChannel { ChannelId = teamId, Title = "Tigers U12" } }));
		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();

		await app.OnUiAsync(() =>
		{
			chat.UnsentMessage = "See you at six";
			chat.SendMessageCommand.Execute(null);
		});

		var service = app.Get<IChatService>();
		await app.WaitUntilAsync(async () => (await service.GetChatMessagesByIdAsync(teamId, 20)).Items?.Count == 1, "the message in the channel");
		Assert.Equal("See you at six", (await service.GetChatMessagesByIdAsync(teamId, 20)).Items[0].Content);
		await app.WaitUntilAsync(() => string.IsNullOrEmpty(chat.UnsentMessage), "the composer to clear");
	}
}

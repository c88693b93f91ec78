/*
 * Chat (H1-H5) and team messages (I1-I4), each from the app's start through the view models, signed in as the coach of
 * two teams, against the in-process backend and the Firebase stand-in (its Realtime Database tree and storage folder).
 */
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json.Nodes;
using LanvaNix.Common;
using LanvaNix.Features;
using LanvaNix.Features.Chat;
using LanvaNix.Features.Chat.Models;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Platform;
using SkiaSharp;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

/// <summary>
/// Each test builds its own signed-in app on the shared server fixture and disposes it at the end.
/// Helpers seed chat channels and messages in the Firebase database, or team messages through the
/// server. The test then runs view-model commands on the UI thread and polls with WaitUntilAsync
/// until the view model or the store shows the result. Data stays on the shared server, so every
/// lookup goes through the team ids of the test's own coach.
/// </summary>
public class ChatAndMessageJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ChatAndMessageJobTests(ServerFixture server) => this.server = server;

	/// <summary>
	/// Bundles the session with both team ids and the coach's uuid; disposing it disposes the
	/// session and with it the app.
	/// </summary>
	sealed record Coach(Session Session, string Tigers, string Lions, string Uuid) : IDisposable
	{
		public AppHost App => Session.App;

		public void Dispose() => Session.Dispose();
	}

	// The coach of two teams (Tigers from Session.CoachAsync, Lions made the same way).
	async Task<Coach> CoachOfTwoTeamsAsync()
	{
		var session = await Session.CoachAsync(server, "Tigers");
		var lions = await session.CoachAnotherTeamAsync("Lions");
		// The uuid comes from the server's user row, because chat channels key their members by
		// uuid rather than by the numeric user id.
		var uuid = ServerJson.S(server.Store.Find("users", session.UserId), "uuid");
		return new Coach(session, session.TeamId, lions, uuid);
	}

	// What the chat backend keeps for a team's channel: its name, last message time and members by user uuid.
	static Task ChannelAsync(string teamId, string name, DateTime lastMessage, params (string Uuid, string FirstName)[] members) =>
		new FirebaseDatabase("channel-metadata").CreateAsync(teamId, new FirebaseChatChannel
		{
			ChannelName = name, LastMessageTimestamp = lastMessage,
			Users = members.ToDictionary(m => m.Uuid, m => new FirebaseChatUser { Id = m.Uuid, FirstName = m.FirstName, LastName = "Lee" }),
		});

	// A message that another member's phone adds to a channel.
	static Task OtherMemberSaysAsync(AppHost app, string channelId, string text) =>
		app.Get<IChatService>().AddMessageAsync(channelId, new ChatMessage { SenderId = "uuid-bo", Content = text, Timestamp = DateTime.UtcNow });

	/// <summary>
	/// Reads the raw records of the channel ordered by key, to check what was persisted rather than
	/// what the page shows.
	/// </summary>
	static Task<List<FirebaseChatMessage>> StoredMessagesAsync(string channelId) =>
		new FirebaseDatabase("channel-messages-v2").GetItemsAsync<FirebaseChatMessage>(new FirebaseQuery.Builder().WithPath(channelId).OrderedByKey().Build());

	/// <summary>
	/// Only the message rows; Chats also holds other items, such as the load-more row at the top.
	/// </summary>
	static List<MessageViewItem> Shown(ChatPageViewModel chat) => chat.Chats.OfType<MessageViewItem>().ToList();

	// The channel's chat page opened from the chats tab.
	static async Task<ChatPageViewModel> OpenFromChatListAsync(AppHost app, string title)
	{
		await app.GoToAsync("//home/chats");
		var list = await app.ViewModelAsync<ChatListPage, ChatListViewModel>();
		// The list fills from the chat backend in the background, so the test waits for the titled
		// channel before selecting it.
		await app.WaitUntilAsync(() => list.Items.Any(i => i.Title == title), $"the {title} chat in the list");
		await app.OnUiAsync(() => list.Items.First(i => i.Title == title).SelectChannelCommand.Execute(null));
		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		return chat;
	}

	// Once the last options sheet has closed, a long press on a message opens its options (the edit sheet).
	static async Task LongPressAsync(AppHost app, ChatPageViewModel chat, MessageViewItem message)
	{
		// If the previous sheet was for the same message, the final wait would pass before this
		// press took effect, so the press waits for the selection to clear first.
		await app.WaitUntilAsync(() => chat.SelectedMessage == null, "the options sheet closed");
		await app.OnUiAsync(() => message.LongPressCommand.Execute(null));
		await app.WaitUntilAsync(() => chat.SelectedMessage == message, "the message's options");
	}

	static string Photo()
	{
		// Writes a real 64x48 JPEG under a unique temp name, so picking and uploading work on
		// image bytes that decode.
		var path = Path.Combine(Path.GetTempPath(), $"pick-{Guid.NewGuid():N}.jpg");
		using var bitmap = new SKBitmap(64, 48);
		bitmap.Erase(SKColors.OrangeRed);
		using var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90);
		File.WriteAllBytes(path, data.ToArray());
		return path;
	}

	// The user taps the first view under root that the test names and that has a tap recognizer.
	static void Tap(Element root, Func<View, bool> which)
	{
		// Takes the first descendant in traversal order that has a tap recognizer and passes the
		// filter.
		var view = root.GetVisualTreeDescendants().OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && which(v));
		// SendTapped is not public, so it is reached by reflection, with the view as sender.
		typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(view.GestureRecognizers.OfType<TapGestureRecognizer>().First(), [view, null]);
	}

	[Fact]
	public async Task H1_the_chats_tab_lists_both_teams_channels_opens_one_and_its_settings()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		// Tigers has only the coach and a day-old last message. Lions has two members, the newer
		// time and one message from the other member, so the test expects Lions first with one
		// unread message.
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow.AddDays(-1), (coach.Uuid, "Ana"));
		await ChannelAsync(coach.Lions, "Lions", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		await OtherMemberSaysAsync(app, coach.Lions, "Who brings the balls?");

		await app.GoToAsync("//home/chats");
		var page = await app.WaitForPageAsync<ChatListPage>();
		var list = await app.ViewModelAsync<ChatListPage, ChatListViewModel>();
		await app.WaitUntilAsync(() => list.Items.Count == 2, "both team chats");

		// Tuples of title, unread count and participant count, in list order.
		Assert.Equal(new[] { ("Lions", 1, 2), ("Tigers", 0, 1) }, list.Items.Select(i => (i.Title, i.UnreadMessageCount, i.ParticipantCount)));
		Assert.False(list.ShowEmptyListView);

		var lions = list.Items[0];
		// Queues the answer for the action sheet that the long press opens, choosing the settings
		// option.
		app.Answer(AppResources.Settings);
		await app.OnUiAsync(() => lions.LongPressCommand.Execute(null));
		// FindByName touches the page, so the check runs on the UI thread inside the poll.
		await app.WaitUntilAsync(() => app.OnUiAsync(() => page.FindByName<ChatSettingsView>("chatSettingsView").Channel == lions), "the chat settings");

		await app.OnUiAsync(() => lions.SelectChannelCommand.Execute(null));
		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		Assert.Equal("//home/chats/chat", await app.LocationAsync());
		Assert.Same(lions, chat.Channel);

		// Once read, the channel has no unread messages left.
		await app.WaitUntilAsync(() => Shown(chat).Count == 1, "the message read");
		await app.OnUiAsync(() => chat.NavigateBackCommand.Execute(null));
		await app.WaitForLocationAsync("//home/chats");
		// FirstOrDefault and ?. let the poll survive the list being rebuilt while it runs.
		await app.WaitUntilAsync(() => list.Items.FirstOrDefault(i => i.Title == "Lions")?.UnreadMessageCount == 0, "no unread messages in Lions");
	}

	[Fact]
	public async Task H2_a_chat_shows_its_messages_pages_back_hears_new_ones_and_records_the_last_read()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		// 25 messages are more than one page of 20, so the first load shows the newest 20 after a
		// load-more item.
		for (var i = 1; i <= 25; i++)
		{
			await OtherMemberSaysAsync(app, coach.Tigers, $"message {i}");
		}

		var chat = await OpenFromChatListAsync(app, "Tigers");

		// !IsBusy makes sure the load has finished, not just that 20 rows are present.
		await app.WaitUntilAsync(() => Shown(chat).Count == 20 && !chat.IsBusy, "the newest page of messages");
		Assert.Equal("message 25", Shown(chat)[^1].Content);
		Assert.IsType<LoadMoreViewItem>(chat.Chats[0]);

		// Scrolled to the top: the older messages come before them.
		chat.LoadChatMessages();
		await app.WaitUntilAsync(() => Shown(chat).Count == 25, "the older messages");
		Assert.Equal(Enumerable.Range(1, 25).Select(i => $"message {i}"), Shown(chat).Select(m => m.Content));

		// A message added while the page is open must arrive through the live listener, without
		// reopening.
		await OtherMemberSaysAsync(app, coach.Tigers, "Bus leaves at eight");
		await app.WaitUntilAsync(() => Shown(chat).LastOrDefault()?.Content == "Bus leaves at eight", "the new message");
		var last = Shown(chat)[^1].Value.MessageId;
		// The last-read record sits under channel id/user uuid as a dictionary keyed by message
		// id; the poll passes once the newest message's id is one of the keys.
		await app.WaitUntilAsync(async () => (await new FirebaseDatabase("channel-last-read").GetAsync<Dictionary<string, long>>($"{coach.Tigers}/{coach.Uuid}"))?.ContainsKey(last) == true, "the last read message recorded");
	}

	[Fact]
	public async Task H3_L3_a_member_sends_a_text_and_a_photo_from_the_library_and_saves_the_photo_from_full_screen()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Lions, "Lions", DateTime.UtcNow, (coach.Uuid, "Ana"));
		var chat = await OpenFromChatListAsync(app, "Lions");

		await app.OnUiAsync(() =>
		{
			// Sets the text and sends in one UI-thread callback, as typing and then tapping send
			// would.
			chat.UnsentMessage = "See you at six";
			chat.SendMessageCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => Shown(chat).Any(m => m.Content == "See you at six" && m.IsMyMessage), "the text in the chat");
		await app.WaitUntilAsync(() => string.IsNullOrEmpty(chat.UnsentMessage), "the editor cleared once sent");

		// The queued file answers the next device pick, and the queued sheet answer picks the
		// library option.
		DevicePicks.EnqueueFile(Photo());
		app.Answer(AppResources.ChooseFromLibrary);
		await app.OnUiAsync(() => chat.SelectPhotoCommand.ExecuteAsync(null));
		// Picking only stages the image in UnsentImage; nothing is sent until the send command
		// runs.
		Assert.NotNull(chat.UnsentImage.Source);
		await app.OnUiAsync(() => chat.SendMessageCommand.Execute(null));

		await app.WaitUntilAsync(() => Shown(chat).Any(m => m.Thumbnail != null), "the photo in the chat");
		// Single() requires exactly one stored photo message, and it must name the coach's uuid as
		// sender.
		var stored = (await StoredMessagesAsync(coach.Lions)).OfType<FirebasePhotoMessage>().Single();
		Assert.Equal(coach.Uuid, stored.UserId);
		// The full-size file path ends in channel id/message id/photo.jpeg, so the upload path
		// follows from the stored message id.
		Assert.EndsWith($"{coach.Lions}/{stored.Id}/photo.jpeg", stored.ContentUrl);
		Assert.True(InStorage(stored.ContentUrl) && InStorage(stored.ThumbnailUrl));
		var photo = Shown(chat).Single(m => m.Thumbnail != null);
		// The chat row shows the stored content URL as its thumbnail source.
		Assert.Equal(stored.ContentUrl, photo.Thumbnail);

		// L3 from the chat: the photo full screen, saved to the album.
		var album = Path.Combine(DeviceEssentials.Home, "Photos");
		// The album folder may not exist before the first save, so its file count starts at zero.
		var saved = Directory.Exists(album) ? Directory.GetFiles(album).Length : 0;
		await app.OnUiAsync(() => photo.TapImageCommand.Execute(null));
		var view = await app.ViewModelAsync<ViewMediaPage, ViewMediaPageViewModel>();
		app.Answer(nameof(MediaOptions.Save));
		// Collects the console lines tagged [toast] while the command runs; saving must show the
		// saved toast and add exactly one album file.
		var toast = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => view.EditMediaCommand.ExecuteAsync(null)), "[toast]");
		Assert.Contains("[toast] Media Saved", toast);
		Assert.Equal(saved + 1, Directory.GetFiles(album).Length);
	}

	// Whether the Firebase Storage stand-in (the backend stand-in's file store) holds the object at url.
	bool InStorage(string url) => server.Store.Where("files", "key", Uri.UnescapeDataString(new Uri(url).AbsolutePath)["/files/".Length..]).Any();

	[Fact]
	public async Task H4_a_member_reacts_to_copies_and_hides_a_message_and_an_admin_deletes_a_photo()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		await OtherMemberSaysAsync(app, coach.Tigers, "Who brings the balls?");
		// A photo message from the other member, uploaded with its attachment stream through the
		// chat service.
		await app.Get<IChatService>().AddMessageAsync(coach.Tigers, new ChatMessage
		{
			SenderId = "uuid-bo", Timestamp = DateTime.UtcNow,
			Attachments = [new ChatAttachment { FileExtension = "image/jpeg", Stream = File.OpenRead(Photo()) }],
		});
		var chat = await OpenFromChatListAsync(app, "Tigers");
		var page = await app.WaitForPageAsync<ChatPage>();
		await app.WaitUntilAsync(() => Shown(chat).Count == 2, "the two messages");
		// Looked up afresh each time, because the view items can be replaced as the list updates.
		MessageViewItem Text() => Shown(chat).Single(m => m.Content == "Who brings the balls?");

		await LongPressAsync(app, chat, Text());
		// Toggling acts on the selected message; the stored reactions must then hold only the
		// coach's uuid.
		await app.OnUiAsync(() => chat.ToggleReactionCommand.Execute(null));
		await app.WaitUntilAsync(() => Text().Reactions.Value?.Any(r => r.UserId == coach.Uuid) == true, "the heart shown");
		Assert.Equal([coach.Uuid], (await StoredMessagesAsync(coach.Tigers)).Single(m => m.Text == "Who brings the balls?").Reactions.Keys);

		await LongPressAsync(app, chat, Text());
		await app.OnUiAsync(() => chat.CopyMessageToClipboardCommand.ExecuteAsync(null));
		Assert.Equal("Who brings the balls?", await Clipboard.Default.GetTextAsync());
		// Tapping the image in the edit sheet closes it, so the next LongPressAsync finds the
		// selection cleared.
		await app.OnUiAsync(() => Tap(page.FindByName<ChatEditView>("chatEditView"), v => v is Image));

		await LongPressAsync(app, chat, Text());
		// Hiding is stored per user, under Hide keyed by the coach's uuid, and the message itself
		// stays in the database.
		await app.OnUiAsync(() => chat.HideCommentCommand.Execute(null));
		await app.WaitUntilAsync(() => Shown(chat).All(m => m.Content != "Who brings the balls?"), "the message hidden");
		Assert.Equal([coach.Uuid], (await StoredMessagesAsync(coach.Tigers)).Single(m => m.Text == "Who brings the balls?").Hide.Keys);
		// Opened again: the hidden message stays hidden.
		chat = await OpenFromChatListAsync(app, "Tigers");
		// Waits for the photo rather than for a count, since the hidden text must never show up in
		// between.
		await app.WaitUntilAsync(() => Shown(chat).Any(m => m.Thumbnail != null), "the chat opened again");
		Assert.DoesNotContain(Shown(chat), m => m.Content == "Who brings the balls?");

		var photo = Shown(chat).Single();
		// Both the full file and the thumbnail URL are kept before deleting, so the test can later
		// check that both leave storage.
		var files = new[] { photo.Value.Attachments[0].FileUrl, photo.Value.Attachments[0].ThumbnailUrl };
		Assert.All(files, f => Assert.True(InStorage(f)));
		await LongPressAsync(app, chat, photo);
		// Queues the answer that confirms the delete.
		app.Answer(AppResources.Delete);
		await app.OnUiAsync(() => chat.DeleteCommentCommand.Execute(null));
		await app.WaitUntilAsync(() => Shown(chat).Count == 0, "the photo gone from the chat");
		// Only the hidden text remains stored: deleting the photo removed its own record alone.
		Assert.Single(await StoredMessagesAsync(coach.Tigers));
		// Storage removal is polled, because it may finish after the message has already left the
		// chat.
		await app.WaitUntilAsync(() => files.All(f => !InStorage(f)), "the photo and its thumbnail gone from storage");
	}

	[Fact]
	public async Task H5_chat_settings_show_the_members_and_the_shared_photos()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		var chat = await OpenFromChatListAsync(app, "Tigers");
		var page = await app.WaitForPageAsync<ChatPage>();

		// Opens the settings from inside the chat, then waits until the settings view holds this
		// same channel.
		await app.OnUiAsync(() => chat.NavigateToSettingsCommand.Execute(null));
		var settings = await app.OnUiAsync(() => page.FindByName<ChatSettingsView>("chatSettingsView"));
		await app.WaitUntilAsync(() => app.OnUiAsync(() => settings.Channel == chat.Channel), "the chat settings");

		// The label that opens the member list shows the member count, 2 here.
		await app.OnUiAsync(() => Tap(settings, v => v is Label { Text: "See the 2 members" }));
		var members = await app.OnUiAsync(() => settings.FindByName<ChatMembersView>("chatMembersView"));
		// Member names share the last name Lee, which separates them from other labels, and
		// sorting gives a stable order.
		Assert.Equal(new[] { "Ana Lee", "Bo Lee" }, await app.OnUiAsync(() => members.GetVisualTreeDescendants().OfType<Label>().Select(l => l.Text).Where(t => t?.EndsWith("Lee") == true).Order().ToArray()));

		await app.OnUiAsync(() => Tap(settings, v => v is Label { Text: "Gallery" }));
		var gallery = await app.OnUiAsync(() => settings.FindByName<ChatGalleryView>("chatGalleryView"));
		Assert.Equal(20, gallery.ImageUrlList.Count);
	}

	// What the home card's chat icon (OnChatClicked) and the team hub's chat tile (OpenTeamChat) open.
	[Fact]
	public async Task The_team_chat_app_link_opens_the_teams_chat_and_stays_there()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Lions, "Lions", DateTime.UtcNow, (coach.Uuid, "Ana"));

		// A team's channel is keyed by its team id (see ChannelAsync), so both arguments are the
		// Lions id.
		await app.OnUiAsync(() => AppLinkHelper.HandleAppLinkUrl(AppLinkBuilder.GetChatDetailsUri(coach.Lions, coach.Lions)));

		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		Assert.Equal(("Lions", coach.Lions), (chat.Channel.Title, chat.Channel.Value.ChannelId));
		await app.IdleAsync();
		await Task.Delay(500);
		// After the app goes idle and another half second passes, the route must still be the team
		// chat, so no later navigation replaced it.
		Assert.Equal("//home/team/chat", await app.LocationAsync());
	}

	// Team messages: Bo Lee (an account of its own, on the Tigers roster) and Max Ray (a player added by name, no account).
	sealed record Members(HttpClient Bo, string BoPersona, string MaxPersona, string CoachPersona);

	async Task<Members> MembersOfTigersAsync(Coach coach)
	{
		var email = await Session.CreateAccountAsync(server, "Bo", "Lee");
		var bo = new HttpClient { BaseAddress = new Uri(server.Url) };
		// The second member signs in with the password grant directly over HTTP, so its requests
		// carry its own bearer token on a separate client.
		var token = await (await bo.PostAsJsonAsync("/user/oauth/token", new { grantType = "password", username = email, password = Session.Password })).Content.ReadFromJsonAsync<JsonObject>();
		bo.DefaultRequestHeaders.Authorization = new("Bearer", token["accessToken"]!.ToString());
		// The persona id is found through the user row for that email, then through the persona
		// row for that user id.
		var boPersona = ServerJson.S(server.Store.Where("personas", "userId", ServerJson.S(server.Store.Where("users", "email", email).Single(), "id")).Single(), "id");
		var roster = coach.App.Get<RosterService>();
		// Rostering with a PersonaId links the account's persona to the team. The second player
		// has none, so the backend creates a persona, whose id is read from the returned roster
		// row.
		await roster.AddRosteredPersonaAsync(new RosteringPersonaRequest { RosterId = coach.Tigers, RosterRole = "player", Name = "Bo Lee", PersonaId = int.Parse(boPersona) });
		var max = await roster.AddRosteredPersonaAsync(new RosteringPersonaRequest { RosterId = coach.Tigers, RosterRole = "player", Name = "Max Ray" });
		var maxPersona = ServerJson.S(server.Store.Find("roster_personas", max.Id), "personaId");
		return new Members(bo, boPersona, maxPersona, coach.Session.PersonaId);
	}

	// Bo sends a message from the Tigers' (or another team's) messages to the given personas.
	static async Task BoSendsAsync(Members members, string teamId, string subject, string body, params string[] personas) =>
		(await members.Bo.PostAsJsonAsync("/api/team_messages", new
		{
			teamId = int.Parse(teamId), recipients = personas.Select(int.Parse), message = new { mode = "plaintext", subject, body },
		})).EnsureSuccessStatusCode();

	/// <summary>
	/// Each recipient and the sender get their own row for a message, told apart by mailFolderName
	/// and ownerPersonaId.
	/// </summary>
	IEnumerable<JsonObject> StoredMessages(string teamId, string subject) =>
		server.Store.All("team_messages").Where(m => ServerJson.S(m, "teamId") == teamId && ServerJson.S(m, "subject") == subject);

	// The team hub's Messages tile: the team's info (as the hub reads it) to the messages page.
	static async Task<TeamMessagesViewModel> OpenMessagesAsync(AppHost app, string teamId)
	{
		// Fetches the team info as the hub does and passes it as the query property; Items stays
		// null until the inbox has loaded.
		var info = await app.Get<TeamService>().TeamInfoAsync(teamId);
		await app.GoToAsync(Routes.Instance.TeamMessagesRoute, TeamMessagesQueryProperty.Create(info));
		var messages = await app.ViewModelAsync<TeamMessagesPage, TeamMessagesViewModel>();
		await app.WaitUntilAsync(() => messages.Items != null, "the inbox");
		return messages;
	}

	static async Task<ViewTeamMessageViewModel> OpenMessageAsync(AppHost app, TeamMessagesViewModel messages, string subject)
	{
		// Single() fails if the inbox lists the subject twice.
		await app.OnUiAsync(() => messages.MessageClickedCommand.Execute(messages.Items.Single(i => i.Value.Subject == subject)));
		var message = await app.ViewModelAsync<ViewTeamMessagePage, ViewTeamMessageViewModel>();
		await app.WaitUntilAsync(() => message.TabBarItems != null, "the message");
		return message;
	}

	static async Task<string[]> TabAsync(AppHost app, TeamMessagesViewModel messages, string tab)
	{
		// Switching tabs reloads Items; each row is read as subject plus recipient display, for
		// example 'Kit To: …' on the sent tab.
		await app.OnUiAsync(() => messages.TabbarSelectedCommand.ExecuteAsync(tab));
		return messages.Items.Select(i => $"{i.Value.Subject} {i.RecipientDisplay}").ToArray();
	}

	[Fact]
	public async Task I1_the_inbox_sent_and_trash_tabs_list_the_teams_messages()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		var members = await MembersOfTigersAsync(coach);
		await BoSendsAsync(members, coach.Tigers, "Saturday", "Bring water", members.CoachPersona);
		await BoSendsAsync(members, coach.Tigers, "Old news", "-", members.CoachPersona);
		// The Lions message must not show in the Tigers inbox.
		await BoSendsAsync(members, coach.Lions, "Lions only", "-", members.CoachPersona);
		var teams = app.Get<TeamService>();
		// The coach's own message to the player without an account is the only one expected under
		// sent.
		await teams.PostTeamMessageAsync(new PostTeamMessage
		{
			TeamId = int.Parse(coach.Tigers), Recipients = [int.Parse(members.MaxPersona)], Message = new Message { Mode = "plaintext", Subject = "Kit", Body = "Both shirts" },
		});
		var old = (await teams.GetTeamMessagesAsync(int.Parse(coach.Tigers))).Single(m => m.Subject == "Old news");
		// The folder name used for trash is the localized Trash string.
		await teams.UpdateTeamMessageAsync(old.Id, new UpdateTeamMessage { MailFolderName = AppResources.Trash, Read = true });

		var messages = await OpenMessagesAsync(app, coach.Tigers);

		// Inbox is the tab shown on opening.
		Assert.Equal(["Saturday From: Bo Lee"], messages.Items.Select(i => $"{i.Value.Subject} {i.RecipientDisplay}"));
		Assert.Equal(["Kit To: Max Ray"], await TabAsync(app, messages, AppResources.Sent));
		Assert.Equal(["Old news From: Bo Lee"], await TabAsync(app, messages, AppResources.Trash));
		Assert.Equal(["Saturday From: Bo Lee"], await TabAsync(app, messages, AppResources.Inbox));
		// Max has no account: the message waits in his persona's inbox.
		Assert.Contains(StoredMessages(coach.Tigers, "Kit"), m => ServerJson.S(m, "mailFolderName") == "inbox" && ServerJson.S(m, "ownerPersonaId") == members.MaxPersona);
	}

	[Fact]
	public async Task I2_reading_a_message_marks_it_read_and_lists_its_recipients()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		var members = await MembersOfTigersAsync(coach);
		await BoSendsAsync(members, coach.Tigers, "Saturday", "Bring water", members.CoachPersona, members.MaxPersona);
		var messages = await OpenMessagesAsync(app, coach.Tigers);
		// Unread before it is opened.
		Assert.False(messages.Items.Single().Value.Read);

		var message = await OpenMessageAsync(app, messages, "Saturday");

		Assert.Equal(("Saturday", "Bring water"), (message.TeamMessageItem.Value.Subject, message.TeamMessageItem.Value.Body));
		Assert.Contains("Bo Lee", message.MessageFrom);
		// Only the coach's copy is checked; opening the message marks it read in the backend.
		await app.WaitUntilAsync(() => StoredMessages(coach.Tigers, "Saturday").Single(m => ServerJson.S(m, "ownerPersonaId") == members.CoachPersona)["read"]!.GetValue<bool>(), "the message read in the backend");
		await app.WaitUntilAsync(() => messages.Items.Single().Value.Read, "the inbox showing it read");

		await app.OnUiAsync(() => message.ShowRecipientsCommand.Execute(null));
		// The recipients show as an alert that names every recipient.
		await app.WaitUntilAsync(() => app.AlertsShown.Any(a => a.Contains("Ana Lee") && a.Contains("Max Ray")), "the recipients");
	}

	[Fact]
	public async Task I3_a_message_is_composed_to_a_chosen_player_and_a_received_one_is_answered()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		var members = await MembersOfTigersAsync(coach);
		await BoSendsAsync(members, coach.Tigers, "Saturday", "Bring water", members.CoachPersona);
		var messages = await OpenMessagesAsync(app, coach.Tigers);

		// The first tab bar action on the messages page opens the composer.
		await app.OnUiAsync(() => messages.TabBarItems.ActionItems[0].ActionItemCommand.Execute(null));
		var compose = await app.ViewModelAsync<ComposeTeamMessagePage, ComposeTeamMessageViewModel>();
		// Waits for the team's three recipient entries to load.
		await app.WaitUntilAsync(() => compose.MessageEntryItem != null && compose.EmailItems.Count == 3, "the team's players");
		var max = compose.EmailItems.Single(e => e.SeasonedTeamMemeber.Name == "Max Ray");
		await app.OnUiAsync(() => compose.EmailSelectedCommand.Execute(max));
		compose.MessageEntryItem.Value = "Both shirts";
		await app.OnUiAsync(() => compose.SendClickedCommand.ExecuteAsync(null));
		// Without a subject, sending flags the subject field and writes nothing to the server.
		Assert.True(compose.SubjectEntryItem.ShowMessageError);
		Assert.DoesNotContain(server.Store.All("team_messages"), m => ServerJson.S(m, "teamId") == coach.Tigers && ServerJson.S(m, "body") == "Both shirts");

		compose.SubjectEntryItem.Value = "Kit";
		await app.OnUiAsync(() => compose.SendClickedCommand.ExecuteAsync(null));
		await app.WaitForPageAsync<TeamMessagesPage>();
		// The player without an account gets an inbox copy under their persona; the coach's copy
		// sits in sent with no owner persona.
		Assert.Equal(["inbox " + members.MaxPersona, "sent "], StoredMessages(coach.Tigers, "Kit").Select(m => $"{ServerJson.S(m, "mailFolderName")} {ServerJson.S(m, "ownerPersonaId")}"));

		var received = await OpenMessageAsync(app, messages, "Saturday");
		// On a received message, the first action is reply.
		await app.OnUiAsync(() => received.TabBarItems.ActionItems[0].ActionItemCommand.Execute(null));
		var reply = await app.ViewModelAsync<ComposeTeamMessagePage, ComposeTeamMessageViewModel>();
		await app.WaitUntilAsync(() => reply.MessageEntryItem != null, "the reply");
		// The reply prefills 'Re: ' plus the subject and preselects the sender as recipient.
		Assert.Equal("Re: Saturday", reply.SubjectEntryItem.Value);
		Assert.True(reply.EmailItems.Single(e => e.SeasonedTeamMemeber.Name == "Bo Lee").IsItemSelected);
		reply.MessageEntryItem.Value = "Will do";
		await app.OnUiAsync(() => reply.SendClickedCommand.ExecuteAsync(null));
		await app.WaitUntilAsync(() => StoredMessages(coach.Tigers, "Re: Saturday").Any(m => ServerJson.S(m, "ownerPersonaId") == members.BoPersona && ServerJson.S(m, "body") == "Will do"), "the reply in Bo's inbox");
	}

	[Fact]
	public async Task I4_a_message_moved_to_the_trash_leaves_the_inbox_and_shows_in_trash()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		var members = await MembersOfTigersAsync(coach);
		await BoSendsAsync(members, coach.Tigers, "Saturday", "Bring water", members.CoachPersona);
		var messages = await OpenMessagesAsync(app, coach.Tigers);
		var message = await OpenMessageAsync(app, messages, "Saturday");

		// Queues the answer that confirms moving the message to the trash.
		app.Answer(AppResources.Trash);
		// The last tab bar action on an open message is the one that moves it.
		await app.OnUiAsync(() => message.TabBarItems.ActionItems[^1].ActionItemCommand.Execute(null));

		await app.WaitForPageAsync<TeamMessagesPage>();
		await app.WaitUntilAsync(() => messages.Items.Count == 0, "the message gone from the inbox");
		Assert.Equal(["Saturday From: Bo Lee"], await TabAsync(app, messages, AppResources.Trash));
		// In the backend, the coach's copy now carries the localized Trash name as its folder.
		Assert.Equal(AppResources.Trash, ServerJson.S(StoredMessages(coach.Tigers, "Saturday").Single(m => ServerJson.S(m, "ownerPersonaId") == members.CoachPersona), "mailFolderName"));
	}

	[Fact]
	public async Task A_message_without_a_body_or_recipients_is_not_sent_and_what_is_missing_is_flagged()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		var messages = await OpenMessagesAsync(app, coach.Lions);
		await app.OnUiAsync(() => messages.TabBarItems.ActionItems[0].ActionItemCommand.Execute(null));
		var compose = await app.ViewModelAsync<ComposeTeamMessagePage, ComposeTeamMessageViewModel>();
		await app.WaitUntilAsync(() => compose.MessageEntryItem != null, "the composer");

		// The subject is filled, so only the missing body and recipients should be flagged.
		compose.SubjectEntryItem.Value = "Kit";
		await app.OnUiAsync(() => compose.SendClickedCommand.ExecuteAsync(null));

		Assert.Equal((false, true, true), (compose.SubjectEntryItem.ShowMessageError, compose.MessageEntryItem.ShowMessageError, compose.EmailBottomSheetPicker.ShowRequriedWarning));
		Assert.Empty(StoredMessages(coach.Lions, "Kit"));
		// The send is refused, so the composer stays open.
		Assert.IsType<ComposeTeamMessagePage>(await app.CurrentPageAsync());
	}
}

/*
 * Chat (H1-H5) and team messages (I1-I4), each from the app's start through the view models, signed in as the coach of
 * two teams, against the in-process backend and the Firebase stand-in (its Realtime Database tree and storage folder).
 */
using System.Reflection;
using LanvaNix.Features;
using LanvaNix.Features.Chat;
using LanvaNix.Features.Chat.Models;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;
using LanvaNix.Tests.Support;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Platform;
using SkiaSharp;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class ChatAndMessageJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ChatAndMessageJobTests(ServerFixture server) => this.server = server;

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

	static Task<List<FirebaseChatMessage>> StoredMessagesAsync(string channelId) =>
		new FirebaseDatabase("channel-messages-v2").GetItemsAsync<FirebaseChatMessage>(new FirebaseQuery.Builder().WithPath(channelId).OrderedByKey().Build());

	static List<MessageViewItem> Shown(ChatPageViewModel chat) => chat.Chats.OfType<MessageViewItem>().ToList();

	// The channel's chat page opened from the chats tab.
	static async Task<ChatPageViewModel> OpenFromChatListAsync(AppHost app, string title)
	{
		await app.GoToAsync("//home/chats");
		var list = await app.ViewModelAsync<ChatListPage, ChatListViewModel>();
		await app.WaitUntilAsync(() => list.Items.Any(i => i.Title == title), $"the {title} chat in the list");
		await app.OnUiAsync(() => list.Items.First(i => i.Title == title).SelectChannelCommand.Execute(null));
		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		return chat;
	}

	// Once the last options sheet has closed, a long press on a message opens its options (the edit sheet).
	static async Task LongPressAsync(AppHost app, ChatPageViewModel chat, MessageViewItem message)
	{
		await app.WaitUntilAsync(() => chat.SelectedMessage == null, "the options sheet closed");
		await app.OnUiAsync(() => message.LongPressCommand.Execute(null));
		await app.WaitUntilAsync(() => chat.SelectedMessage == message, "the message's options");
	}

	static string Photo()
	{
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
		var view = root.GetVisualTreeDescendants().OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && which(v));
		typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(view.GestureRecognizers.OfType<TapGestureRecognizer>().First(), [view, null]);
	}

	[Fact]
	public async Task H1_the_chats_tab_lists_both_teams_channels_opens_one_and_its_settings()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow.AddDays(-1), (coach.Uuid, "Ana"));
		await ChannelAsync(coach.Lions, "Lions", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		await OtherMemberSaysAsync(app, coach.Lions, "Who brings the balls?");

		await app.GoToAsync("//home/chats");
		var page = await app.WaitForPageAsync<ChatListPage>();
		var list = await app.ViewModelAsync<ChatListPage, ChatListViewModel>();
		await app.WaitUntilAsync(() => list.Items.Count == 2, "both team chats");

		Assert.Equal(new[] { ("Lions", 1, 2), ("Tigers", 0, 1) }, list.Items.Select(i => (i.Title, i.UnreadMessageCount, i.ParticipantCount)));
		Assert.False(list.ShowEmptyListView);

		var lions = list.Items[0];
		app.Answer(AppResources.Settings);
		await app.OnUiAsync(() => lions.LongPressCommand.Execute(null));
		await app.WaitUntilAsync(() => app.OnUiAsync(() => page.FindByName<ChatSettingsView>("chatSettingsView").Channel == lions), "the chat settings");

		await app.OnUiAsync(() => lions.SelectChannelCommand.Execute(null));
		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		Assert.Equal("//home/chats/chat", await app.LocationAsync());
		Assert.Same(lions, chat.Channel);
	}

	[Fact]
	public async Task H2_a_chat_shows_its_messages_pages_back_hears_new_ones_and_records_the_last_read()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		for (var i = 1; i <= 25; i++)
		{
			await OtherMemberSaysAsync(app, coach.Tigers, $"message {i}");
		}

		var chat = await OpenFromChatListAsync(app, "Tigers");

		await app.WaitUntilAsync(() => Shown(chat).Count == 20, "the newest page of messages");
		Assert.Equal("message 25", Shown(chat)[^1].Content);
		Assert.IsType<LoadMoreViewItem>(chat.Chats[0]);

		// Scrolled to the top: the older messages come before them.
		chat.LoadChatMessages();
		await app.WaitUntilAsync(() => Shown(chat).Count == 25, "the older messages");
		Assert.Equal(Enumerable.Range(1, 25).Select(i => $"message {i}"), Shown(chat).Select(m => m.Content));

		await OtherMemberSaysAsync(app, coach.Tigers, "Bus leaves at eight");
		await app.WaitUntilAsync(() => Shown(chat).LastOrDefault()?.Content == "Bus leaves at eight", "the new message");
		var last = Shown(chat)[^1].Value.MessageId;
		await app.WaitUntilAsync(async () => (await new FirebaseDatabase("channel-last-read").GetAsync<Dictionary<string, long>>($"{coach.Tigers}/{coach.Uuid}"))?.ContainsKey(last) == true, "the last read message recorded");
	}

	[Fact]
	public async Task H3_a_member_sends_a_text_and_a_photo_from_the_library()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Lions, "Lions", DateTime.UtcNow, (coach.Uuid, "Ana"));
		var chat = await OpenFromChatListAsync(app, "Lions");

		await app.OnUiAsync(() =>
		{
			chat.UnsentMessage = "See you at six";
			chat.SendMessageCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => Shown(chat).Any(m => m.Content == "See you at six" && m.IsMyMessage), "the text in the chat");
		Assert.True(string.IsNullOrEmpty(chat.UnsentMessage));

		DevicePicks.EnqueueFile(Photo());
		app.Answer(AppResources.ChooseFromLibrary);
		await app.OnUiAsync(() => chat.SelectPhotoCommand.ExecuteAsync(null));
		Assert.NotNull(chat.UnsentImage.Source);
		await app.OnUiAsync(() => chat.SendMessageCommand.Execute(null));

		await app.WaitUntilAsync(() => Shown(chat).Any(m => m.Thumbnail != null), "the photo in the chat");
		var stored = (await StoredMessagesAsync(coach.Lions)).OfType<FirebasePhotoMessage>().Single();
		Assert.Equal(coach.Uuid, stored.UserId);
		Assert.EndsWith($"{coach.Lions}/{stored.Id}/photo.jpeg", stored.ContentUrl);
		Assert.True(File.Exists(new Uri(stored.ContentUrl).LocalPath) && File.Exists(new Uri(stored.ThumbnailUrl).LocalPath));
		Assert.Equal(stored.ContentUrl, Shown(chat).Single(m => m.Thumbnail != null).Thumbnail);
	}

	[Fact]
	public async Task H4_a_member_reacts_to_copies_and_hides_a_message_and_an_admin_deletes_a_photo()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		await OtherMemberSaysAsync(app, coach.Tigers, "Who brings the balls?");
		await app.Get<IChatService>().AddMessageAsync(coach.Tigers, new ChatMessage
		{
			SenderId = "uuid-bo", Timestamp = DateTime.UtcNow,
			Attachments = [new ChatAttachment { FileExtension = "image/jpeg", Stream = File.OpenRead(Photo()) }],
		});
		var chat = await OpenFromChatListAsync(app, "Tigers");
		var page = await app.WaitForPageAsync<ChatPage>();
		await app.WaitUntilAsync(() => Shown(chat).Count == 2, "the two messages");
		MessageViewItem Text() => Shown(chat).Single(m => m.Content == "Who brings the balls?");

		await LongPressAsync(app, chat, Text());
		await app.OnUiAsync(() => chat.ToggleReactionCommand.Execute(null));
		await app.WaitUntilAsync(() => Text().Reactions.Value?.Any(r => r.UserId == coach.Uuid) == true, "the heart shown");
		Assert.Equal([coach.Uuid], (await StoredMessagesAsync(coach.Tigers)).Single(m => m.Text == "Who brings the balls?").Reactions.Keys);

		await LongPressAsync(app, chat, Text());
		await app.OnUiAsync(() => chat.CopyMessageToClipboardCommand.ExecuteAsync(null));
		Assert.Equal("Who brings the balls?", await Clipboard.Default.GetTextAsync());
		await app.OnUiAsync(() => Tap(page.FindByName<ChatEditView>("chatEditView"), v => v is Image));

		await LongPressAsync(app, chat, Text());
		await app.OnUiAsync(() => chat.HideCommentCommand.Execute(null));
		await app.WaitUntilAsync(() => Shown(chat).All(m => m.Content != "Who brings the balls?"), "the message hidden");
		Assert.Equal([coach.Uuid], (await StoredMessagesAsync(coach.Tigers)).Single(m => m.Text == "Who brings the balls?").Hide.Keys);

		var photo = Shown(chat).Single();
		var files = new[] { photo.Value.Attachments[0].FileUrl, photo.Value.Attachments[0].ThumbnailUrl }.Select(u => new Uri(u).LocalPath).ToList();
		Assert.All(files, f => Assert.True(File.Exists(f)));
		await LongPressAsync(app, chat, photo);
		app.Answer(AppResources.Delete);
		await app.OnUiAsync(() => chat.DeleteCommentCommand.Execute(null));
		await app.WaitUntilAsync(() => Shown(chat).Count == 0, "the photo gone from the chat");
		Assert.Single(await StoredMessagesAsync(coach.Tigers));
		await app.WaitUntilAsync(() => files.All(f => !File.Exists(f)), "the photo and its thumbnail gone from storage");
	}

	[Fact]
	public async Task H5_chat_settings_show_the_members_and_the_shared_photos()
	{
		using var coach = await CoachOfTwoTeamsAsync();
		var app = coach.App;
		await ChannelAsync(coach.Tigers, "Tigers", DateTime.UtcNow, (coach.Uuid, "Ana"), ("uuid-bo", "Bo"));
		var chat = await OpenFromChatListAsync(app, "Tigers");
		var page = await app.WaitForPageAsync<ChatPage>();

		await app.OnUiAsync(() => chat.NavigateToSettingsCommand.Execute(null));
		var settings = await app.OnUiAsync(() => page.FindByName<ChatSettingsView>("chatSettingsView"));
		await app.WaitUntilAsync(() => app.OnUiAsync(() => settings.Channel == chat.Channel), "the chat settings");

		await app.OnUiAsync(() => Tap(settings, v => v is Label { Text: "See the 2 members" }));
		var members = await app.OnUiAsync(() => settings.FindByName<ChatMembersView>("chatMembersView"));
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

		await app.OnUiAsync(() => AppLinkHelper.HandleAppLinkUrl(AppLinkBuilder.GetChatDetailsUri(coach.Lions, coach.Lions)));

		var chat = await app.ViewModelAsync<ChatPage, ChatPageViewModel>();
		Assert.Equal(("Lions", coach.Lions), (chat.Channel.Title, chat.Channel.Value.ChannelId));
		await app.IdleAsync();
		await Task.Delay(500);
		Assert.Equal("//home/team/chat", await app.LocationAsync());
	}
}

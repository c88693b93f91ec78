using System.Runtime.CompilerServices;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Tests;

// H2/H3: chat messages go through the app's FirebaseChatService to the Realtime Database stand-in:
// sent to a channel, read back in pages, heard by listeners, updated and deleted.
public class FirebaseChatTests
{
	// Messaging touches neither the channel cache nor the unread counts; the service only needs them present.
	static FirebaseChatService NewService() => new(
		(TeamChannelCacheService)RuntimeHelpers.GetUninitializedObject(typeof(TeamChannelCacheService)),
		(TeamChannelUnreadService)RuntimeHelpers.GetUninitializedObject(typeof(TeamChannelUnreadService)),
		new FirebaseStorageService(new FirebaseAuthImpl()));

	static string NewChannel() => "channel-" + Guid.NewGuid().ToString("N");

	[Fact]
	public async Task A_message_is_sent_read_back_heard_updated_and_deleted()
	{
		var channel = NewChannel();
		using var sender = NewService();
		using var listener = NewService();
		var received = new List<ChatMessage>();
		var updated = new List<ChatMessage>();
		var removed = new List<ChatMessage>();
		listener.OnChatMessageReceived += (_, e) => received.Add(e.Message);
		listener.OnChatMessageUpdated += (_, e) => updated.Add(e.NewMessage);
		listener.OnChatMessageRemoved += (_, e) => removed.Add(e.Message);
		listener.ListenForMessagesInChannel(channel);

		var sentAt = new DateTime(2026, 5, 1, 18, 30, 0, DateTimeKind.Utc);
		await sender.AddMessageAsync(channel, new ChatMessage { SenderId = "coach", Content = "Practice at six", Timestamp = sentAt });

		var page = await sender.GetChatMessagesByIdAsync(channel, 20);
		var message = Assert.Single(page.Items);
		Assert.False(string.IsNullOrEmpty(message.MessageId));
		Assert.Equal(("coach", "Practice at six", sentAt), (message.SenderId, message.Content, message.Timestamp));
		Assert.Equal(message.MessageId, page.ContinuationToken);
		Assert.Equal((message.MessageId, "Practice at six"), (Assert.Single(received).MessageId, received[0].Content));

		message.Content = "Practice at seven";
		await sender.UpdateMessageAsync(channel, message);
		Assert.Equal((message.MessageId, "Practice at seven"), (Assert.Single(updated).MessageId, updated[0].Content));
		Assert.Equal("Practice at seven", Assert.Single((await sender.GetChatMessagesByIdAsync(channel, 20)).Items).Content);

		await sender.RemoveMessageAsync(channel, message);
		Assert.Equal(message.MessageId, Assert.Single(removed).MessageId);
		Assert.Null((await sender.GetChatMessagesByIdAsync(channel, 20)).Items);
		Assert.Single(received);
	}

	[Fact]
	public async Task History_comes_newest_first_in_pages_continuing_from_the_oldest_loaded_message()
	{
		var channel = NewChannel();
		using var service = NewService();
		foreach (var text in new[] { "one", "two", "three" })
		{
			await service.AddMessageAsync(channel, new ChatMessage { SenderId = "coach", Content = text, Timestamp = DateTime.UtcNow });
		}

		var newest = await service.GetChatMessagesByIdAsync(channel, 2);
		Assert.Equal(new[] { "two", "three" }, newest.Items.Select(m => m.Content));
		Assert.Equal(newest.Items[0].MessageId, newest.ContinuationToken);

		var older = await service.GetChatMessagesByIdAsync(channel, 2, newest.ContinuationToken);
		Assert.Equal(new[] { "one", "two" }, older.Items.Select(m => m.Content));
	}

	[Fact]
	public async Task A_channel_no_longer_listened_to_raises_no_events()
	{
		var channel = NewChannel();
		using var service = NewService();
		var events = 0;
		service.OnChatMessageReceived += (_, _) => events++;
		service.OnChatMessageRemoved += (_, _) => events++;
		service.ListenForMessagesInChannel(channel);
		service.StopListeningForMessagesInChannel(channel);

		await service.AddMessageAsync(channel, new ChatMessage { SenderId = "coach", Content = "hello", Timestamp = DateTime.UtcNow });
		await service.RemoveMessageAsync(channel, (await service.GetChatMessagesByIdAsync(channel, 1)).Items[0]);

		Assert.Equal(0, events);
	}
}

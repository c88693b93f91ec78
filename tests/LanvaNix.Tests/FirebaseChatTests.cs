using System.Runtime.CompilerServices;
using LanvaNix.Services.Chat;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Tests;

// H2: a chat channel that the app's FirebaseChatService no longer listens to raises no message events
// (sending, paging, listening, updating and deleting run through the chat page in ChatAndMessageJobTests).
public class FirebaseChatTests
{
	// Messaging touches neither the channel cache nor the unread counts; the service only needs them present.
	static FirebaseChatService NewService() => new(
		(TeamChannelCacheService)RuntimeHelpers.GetUninitializedObject(typeof(TeamChannelCacheService)),
		(TeamChannelUnreadService)RuntimeHelpers.GetUninitializedObject(typeof(TeamChannelUnreadService)),
		new FirebaseStorageService(new FirebaseAuthImpl()));

	static string NewChannel() => "channel-" + Guid.NewGuid().ToString("N");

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

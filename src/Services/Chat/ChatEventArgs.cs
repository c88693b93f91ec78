namespace LanvaNix.Services.Chat
{
	public class ChatMessageEventArgs : EventArgs
	{
		public ChatMessageEventArgs(string channelId, ChatMessage message)
		{
			ChannelId = channelId;
			Message = message;
		}

		public string ChannelId { get; }
		public ChatMessage Message { get; }
	}

	public class ChatMessageUpdateEventArgs : EventArgs
	{
		public ChatMessageUpdateEventArgs(string channelId, ChatMessage newMessage, ChatMessage oldMessage)
		{
			ChannelId = channelId;
			NewMessage = newMessage;
			OldMessage = oldMessage;
		}

		public string ChannelId { get; }
		public ChatMessage NewMessage { get; }
		public ChatMessage OldMessage { get; }
	}

	public class ChatChannelEventArgs : EventArgs
	{
		public ChatChannelEventArgs(ChatChannel channel)
		{
			Channel = channel;
		}

		public ChatChannel Channel { get; }
	}
}

namespace LanvaNix.Services.Chat
{
    public class ChatMessageEventArgs : EventArgs
    {
        public string ChannelId { get; }
        public ChatMessage Message { get; }

        public ChatMessageEventArgs(string channelId, ChatMessage message)
        {
            ChannelId = channelId;
            Message = message;
        }
    }

    public class ChatMessageUpdateEventArgs : EventArgs
    {
        public string ChannelId { get; }
        public ChatMessage NewMessage { get; }
        public ChatMessage OldMessage { get; }

        public ChatMessageUpdateEventArgs(string channelId, ChatMessage newMessage, ChatMessage oldMessage)
        {
            ChannelId = channelId;
            NewMessage = newMessage;
            OldMessage = oldMessage;
        }
    }

    public class ChatChannelEventArgs : EventArgs
    {
        public ChatChannel Channel { get; }

        public ChatChannelEventArgs(ChatChannel channel)
        {
            Channel = channel;
        }
    }
}

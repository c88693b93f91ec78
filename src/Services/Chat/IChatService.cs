/*
 * Defines the chat contract: listing a user's channels or fetching one, reading history in pages
 * from newest to oldest, and adding, updating and removing messages, along with
 * last-read markers. Changes made by anyone in a channel arrive through the five events, not
 * through return values, once ListenForMessagesInChannel has been called for that channel. Each
 * channel's listener is ended by StopListeningForMessagesInChannel, or all of them at once by
 * RemoveAllChannelListeners. Received and removed messages share ChatMessageEventArgs, so one
 * handler signature serves both, while updates use ChatMessageUpdateEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services.Chat
{
	/// <summary>
	/// To read history, call GetChatMessagesByIdAsync without oldestMessageId for the first page.
	/// Then pass the id of the oldest message already loaded to continue further back. With
	/// pageSize 20, the first call yields up to 20 of the newest messages and each later call moves
	/// back from the given id. Last-read calls take both channelId and userId, so
	/// they record state per user within a channel.
	/// </summary>
	public interface IChatService
	{
		/// <summary>
		/// Event handler that fires when a new message has been received
		/// </summary>
		event EventHandler<ChatMessageEventArgs> OnChatMessageReceived;

		/// <summary>
		/// Event handler that fires when a message has been updated
		/// </summary>
		event EventHandler<ChatMessageUpdateEventArgs> OnChatMessageUpdated;

		/// <summary>
		/// Event handler that fires when a message has been removed from a channel
		/// </summary>
		event EventHandler<ChatMessageEventArgs> OnChatMessageRemoved;

		/// <summary>
		/// Event handler that fires when a channel has been added to the channel list
		/// </summary>
		event EventHandler<ChatChannelEventArgs> OnChatChannelAdded;

		/// <summary>
		/// Event handler that fires when a channel has been remove from the channel list
		/// </summary>
		event EventHandler<ChatChannelEventArgs> OnChatChannelRemoved;

		/// <summary>
		/// Gets all available chat channels for a given user
		/// </summary>
		/// <param name="userId">The user to get channels for</param>
		/// <returns></returns>
		Task<IList<ChatChannel>> GetChatChannelsByUserAsync(string userId);

		/// <summary>
		/// Gets a single chat channel by id
		/// </summary>
		/// <param name="userId">The user requesting the channel</param>
		/// <param name="channelId">The channel id to fetch</param>
		/// <returns></returns>
		Task<ChatChannel> GetChatChannelByUserAsync(string userId, string channelId);

		/// <summary>
		/// Gets a paginated list a messages for a given channel and ordering the result by descending order (newest first)
		/// </summary>
		/// <remarks>
		/// It is important to note you can only go "back" in history using this method. To go "forward" in history
		/// use the ListenForMessagesInChannel method to listener for upcoming messages.
		/// </remarks>
		/// <param name="channelId">The channel id to fetch messages for</param>
		/// <param name="pageSize">The page size of the result set</param>
		/// <param name="oldestMessageId">The last message in the result set</param>
		/// <returns>A paginated result of chat messages where the latest chat message will be first in the result set</returns>
		Task<PaginatedResult<ChatMessage>> GetChatMessagesByIdAsync(string channelId, int pageSize, string oldestMessageId = null);

		/// <summary>
		/// Inserts a new chat message in a given channel
		/// </summary>
		/// <param name="channelId">The channel to insert the message into</param>
		/// <param name="message">The chat message to insert into the channel</param>
		/// <returns></returns>
		Task AddMessageAsync(string channelId, ChatMessage message);

		/// <summary>
		/// Updates a specific chat message in a given channel
		/// </summary>
		/// <param name="channelId">The channel to update a message within</param>
		/// <param name="message">The message to update</param>
		/// <returns></returns>
		Task UpdateMessageAsync(string channelId, ChatMessage message);

		/// <summary>
		/// Removes a specific chat message from a given channel
		/// </summary>
		/// <param name="channelId">The channel to remove the message from</param>
		/// <param name="message">The message to remove</param>
		/// <returns></returns>
		Task RemoveMessageAsync(string channelId, ChatMessage message);

		/// <summary>
		/// Set the last read message id. Sets the last known read message id to mark subsequent messages as unread.
		/// </summary>
		/// <param name="channelId">The channel id</param>
		/// <param name="userId">The member_id user</param>
		/// <param name="messageId">The message_id that the user read last</param>
		/// <returns></returns>
		Task SetLastReadMessageInChannelAsync(string channelId, string userId, string messageId);

		/// <summary>
		/// Starts listening for changes made to the chat including: new messages being inserted,
		/// messages being edited, messages being removed.
		/// </summary>
		/// <param name="channelId">The channel id to listen for chat changes</param>
		/// <remarks>Call StopListeningForMessagesInChannel after you are done recieving data, usually when the page is navigated away from.</remarks>
		void ListenForMessagesInChannel(string channelId);

		/// <summary>
		/// Stops listening for firebase children events.
		/// </summary>
		/// <param name="channelId"></param>
		void StopListeningForMessagesInChannel(string channelId);

		/// <summary>
		/// Removes all known children events from any/all instances
		/// </summary>
		void RemoveAllChannelListeners();
	}
}

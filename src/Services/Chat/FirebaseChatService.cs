using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Chat
{
    public class FirebaseChatService : IChatService, IDisposable, IChatChannelFactory<FirebaseChatChannel>, IChatMessageFactory<FirebaseChatMessage>
    {
        protected readonly FirebaseDatabase usersDatabase;
        protected readonly FirebaseDatabase metadataDatabase;
        protected readonly FirebaseDatabase messagesDatabase;
        protected readonly FirebaseDatabase lastReadDatabase;

        protected readonly Dictionary<string, List<FirebaseChildListener>> channelListeners;
        protected readonly TeamChannelCacheService teamChannelCache;
        protected readonly TeamChannelUnreadService teamChannelUnread;
        protected readonly IFirebaseStorageService storageService;

        public FirebaseChatService(
            TeamChannelCacheService teamChannelCache,
            TeamChannelUnreadService teamChannelUnread,
            IFirebaseStorageService storageService)
        {
            this.teamChannelCache = teamChannelCache ?? throw new ArgumentNullException(nameof(teamChannelCache));
            this.teamChannelUnread = teamChannelUnread ?? throw new ArgumentNullException(nameof(teamChannelUnread));
            this.storageService = storageService ?? throw new ArgumentNullException(nameof(storageService));

            usersDatabase = new FirebaseDatabase("users");
            metadataDatabase = new FirebaseDatabase("channel-metadata");
            messagesDatabase = new FirebaseDatabase("channel-messages-v2");
            lastReadDatabase = new FirebaseDatabase("channel-last-read");

            channelListeners = new Dictionary<string, List<FirebaseChildListener>>();
        }

        #region Events

        public event EventHandler<ChatMessageEventArgs> OnChatMessageReceived;

        public event EventHandler<ChatMessageUpdateEventArgs> OnChatMessageUpdated;

        public event EventHandler<ChatMessageEventArgs> OnChatMessageRemoved;

        public event EventHandler<ChatChannelEventArgs> OnChatChannelAdded;

        public event EventHandler<ChatChannelEventArgs> OnChatChannelRemoved;

        #endregion

        #region Public Methods

        public virtual void Dispose()
        {
            RemoveAllChannelListeners();
        }

        public virtual async Task<IList<ChatChannel>> GetChatChannelsByUserAsync(string userId)
        {
            TeamChannelCache channels = await teamChannelCache.GetAllChannelsAsync();
            IEnumerable<string> channelIds = channels?.Select(kvp => kvp.Key);

            if (channels is null || !channels.Any())
            {
                return new List<ChatChannel>();
            }

            IEnumerable<Task<FirebaseChatChannel>> tasks = channelIds.Select(GetFirebaseChannelAsync);
            FirebaseChatChannel[] firebaseChannels = await Task.WhenAll(tasks);

            IEnumerable<Task<FirebaseChannelUnread>> unreadTasks = channelIds.Select(GetFirebaseChannelUnreadAsync);
            FirebaseChannelUnread[] firebaseUnreadChannels = await Task.WhenAll(unreadTasks);

            Dictionary<string, FirebaseChannelUnread> unreadsById =
                firebaseUnreadChannels?.Where(IsFirebaseUnreadValid).ToDictionary(channel => channel.Id)
                    ?? new Dictionary<string, FirebaseChannelUnread>();

            List<ChatChannel> result =
                firebaseChannels?.Where(IsFirebaseChannelValid).Select(CreateChatChannel).ToList()
                    ?? new List<ChatChannel>();

            foreach (ChatChannel channel in result)
            {
                string channelId = channel.ChannelId;

                channels.TryGetValue(channelId, out TeamChannel teamInfo);
                unreadsById.TryGetValue(channelId, out FirebaseChannelUnread unreadInfo);

                MergeChatChannelMetadata(channel, teamInfo, unreadInfo);
            }

            teamChannelUnread.RaiseUnreadCountChangedIfNeeded();

            // Order by last message timestamp descending, then by title, then by unread count
            return result?.OrderByDescending(channel => channel.LastMessageTimestamp)
                .ThenBy(channel => channel.Title)
                .ThenBy(channel => channel.UnreadMessageCount)
                .ToList()
                ?? new List<ChatChannel>();
        }

        public virtual async Task<ChatChannel> GetChatChannelByUserAsync(string userId, string channelId)
        {
            TeamChannel teamChannel = await teamChannelCache.GetChannelAsync(channelId);

            if (teamChannel is null || !teamChannel.Id.EqualsIgnoreCase(channelId))
            {
                return null;
            }

            FirebaseChatChannel firebaseChannel = await GetFirebaseChannelAsync(channelId);

            if (!IsFirebaseChannelValid(firebaseChannel))
            {
                return null;
            }

            FirebaseChannelUnread unreadInfo = await GetFirebaseChannelUnreadAsync(channelId);
            ChatChannel result = CreateChatChannel(firebaseChannel);

            MergeChatChannelMetadata(result, teamChannel, unreadInfo);
            teamChannelUnread.RaiseUnreadCountChangedIfNeeded();

            return result;
        }

        public virtual async Task<PaginatedResult<ChatMessage>> GetChatMessagesByIdAsync(
            string channelId,
            int pageSize,
            string oldestMessageId = null)
        {
            FirebaseQuery.Builder builder = new FirebaseQuery.Builder()
                .WithPath(channelId)
                .OrderedByKey()
                .LimitToLast(pageSize);

            if (oldestMessageId != null)
            {
                builder = builder.WithEndAt(oldestMessageId); // ByKey ordering means startAt and endAt are based on message id
            }

            FirebaseQuery query = builder.Build();

            List<FirebaseChatMessage> result = await messagesDatabase.GetItemsAsync<FirebaseChatMessage>(query);
            List<ChatMessage> messages = result?.Select(CreateChatMessage).ToList();
            FirebaseChatMessage oldestMessage = result?.FirstOrDefault();

            PaginatedResult<ChatMessage> paginatedResult = new PaginatedResult<ChatMessage>
            {
                Items = messages,
                ContinuationToken = oldestMessage?.Id
            };

            return paginatedResult;
        }

        public virtual async Task AddMessageAsync(string channelId, ChatMessage message)
        {
            string messageId = await messagesDatabase.GetChildAutoId();
            string path = $"{channelId}/{messageId}";

            if (message?.Attachments?.Count > 0)
            {
                ChatAttachment attachment = message?.Attachments?.FirstOrDefault();
                UploadedImageResult image = await UploadAttachmentAsync(attachment, path);

                message.Attachments = new List<ChatAttachment>
                {
                    new ChatAttachment
                    {
                        FileUrl = image.ImageUrl,
                        ThumbnailUrl = image.ThumbnailUrl,
                    },
                };
            }

            FirebaseChatMessage value = FromChatMessage(message);

            await messagesDatabase.CreateAsync(path, value);
        }

        public virtual async Task UpdateMessageAsync(string channelId, ChatMessage message)
        {
            FirebaseChatMessage value = FromChatMessage(message);
            string messageId = value.Id;
            string path = $"{channelId}/{messageId}";

            await messagesDatabase.UpdateAsync(path, value);
        }

        public virtual async Task RemoveMessageAsync(string channelId, ChatMessage message)
        {
            string path = $"{channelId}/{message.MessageId}";
            List<Task> tasks = new List<Task>()
            {
                messagesDatabase.DeleteAsync(path)
            };

            if (message.Attachments?.Count > 0)
            {
                ChatAttachment attachment = message.Attachments.First();

                if (!string.IsNullOrWhiteSpace(attachment.FileUrl))
                {
                    tasks.Add(storageService.DeleteImageAsync(path + "/photo.jpeg"));
                }

                if (attachment.FileType == AttachmentType.Photo && !string.IsNullOrWhiteSpace(attachment.ThumbnailUrl))
                {
                    tasks.Add(storageService.DeleteImageAsync(path + "/thumb_photo.jpeg"));
                }
            }

            await Task.WhenAll(tasks);
        }

        public virtual void ListenForMessagesInChannel(string channelId)
        {
            StopListeningForMessagesInChannel(channelId);

            List<FirebaseChildListener> listeners = GetListenersByChannelId(channelId);
            FirebaseChatMessageHandler onlyNewMessagesHandler =
                new FirebaseChatMessageHandler(channelId, this)
                {
                    AllowedEvents = FirebaseChildEvents.Added
                };

            FirebaseChatMessageHandler changedMessagesHandler =
                new FirebaseChatMessageHandler(channelId, this)
                {
                    AllowedEvents = FirebaseChildEvents.Changed | FirebaseChildEvents.Removed
                };

            FirebaseQuery query = new FirebaseQuery.Builder()
                .WithPath(channelId)
                .LimitToLast(1)
                .Build();

            FirebaseChildListener<FirebaseChatMessage> onlyNewMessagesListener =
                messagesDatabase.CreateChildListener(query, onlyNewMessagesHandler);

            listeners.Add(onlyNewMessagesListener);

            FirebaseChildListener<FirebaseChatMessage> changedMessagesListener =
                messagesDatabase.CreateChildListener(channelId, changedMessagesHandler);

            listeners.Add(changedMessagesListener);

            channelListeners.Add(channelId, listeners);
        }

        public virtual void StopListeningForMessagesInChannel(string channelId)
        {
            List<FirebaseChildListener> listeners = GetListenersByChannelId(channelId);

            foreach (FirebaseChildListener listener in listeners)
            {
                listener.RemoveListener();
            }

            channelListeners.Remove(channelId);
        }

        public virtual void RemoveAllChannelListeners()
        {
            foreach (List<FirebaseChildListener> listeners in channelListeners.Values)
            {
                foreach (FirebaseChildListener listener in listeners)
                {
                    listener.RemoveListener();
                }
            }

            channelListeners.Clear();
        }

        public virtual async Task SetLastReadMessageInChannelAsync(string channelId, string userId, string messageId)
        {
            string path = $"{channelId}/{userId}";
            Dictionary<string, long> value = new Dictionary<string, long>() {
                { messageId, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }
            };

            await lastReadDatabase.CreateAsync(path, value);
        }

        #endregion

        #region Protected Methods

        protected virtual async Task<FirebaseChatChannel> GetFirebaseChannelAsync(string channelId)
        {
            try
            {
                FirebaseChatChannel result = await metadataDatabase.GetAsync<FirebaseChatChannel>(channelId);
                return result;
            }
            catch
            {
                return null;
            }
        }

        protected virtual async Task<FirebaseChannelUnread> GetFirebaseChannelUnreadAsync(string channelId)
        {
            int unreadCount = await teamChannelUnread.GetUnreadCountInChannelAsync(channelId);

            return new FirebaseChannelUnread
            {
                Id = channelId,
                UnreadCount = unreadCount,
                HasUnread = unreadCount > 0
            };
        }

        private static bool IsFirebaseChannelValid(FirebaseChatChannel channel)
        {
            return channel != null;
        }

        private static bool IsFirebaseUnreadValid(FirebaseChannelUnread unread)
        {
            return unread != null;
        }

        private static ChatChannel MergeChatChannelMetadata(
            ChatChannel channel,
            TeamChannel teamInfo,
            FirebaseChannelUnread unreadInfo)
        {
            if (channel != null)
            {
                if (string.IsNullOrWhiteSpace(channel.Title))
                {
                    channel.Title = teamInfo?.Name;
                }

                if (string.IsNullOrWhiteSpace(channel.Description))
                {
                    channel.Description = teamInfo?.ProgramPrimaryText;
                }

                if (string.IsNullOrWhiteSpace(channel.ImageUrl))
                {
                    channel.ImageUrl = teamInfo?.ImageUrl;
                }

                if (channel.Color is null)
                {
                    channel.Color = teamInfo?.Color.GetTeamAvatarColor();
                }

                channel.UnreadMessageCount = unreadInfo?.UnreadCount ?? 0;
            }

            return channel;
        }

        protected List<FirebaseChildListener> GetListenersByChannelId(string channelId)
        {
            channelListeners.TryGetValue(channelId, out List<FirebaseChildListener> listeners);
            return listeners ?? new List<FirebaseChildListener>();
        }

        protected virtual async Task<UploadedImageResult> UploadAttachmentAsync(
            ChatAttachment attachment,
            string path)
        {
            string fileName = "photo";
            UploadedImageResult result = await storageService.UploadImageAsync(attachment.Stream, path, fileName, attachment.FileExtension);

            return result;
        }

        #endregion

        #region Messaging APIs

        public ChatChannel CreateChatChannel(FirebaseChatChannel channel)
        {
            Dictionary<string, ChatUser>
                users = channel.Users?.ToDictionary(
                    kvp => kvp.Key,
                    kvp => CreateChatUser(kvp.Value));

            DateTime lastMessageTimestamp = channel.LastMessageTimestamp ?? DateTime.MinValue;

            ChatChannel item = new ChatChannel
            {
                ChannelId = channel.Id,
                Title = channel.ChannelName,
                Description = channel.SeasonName,
                LastMessageTimestamp = lastMessageTimestamp,
                Users = users,
            };

            return item;
        }

        public FirebaseChatMessage FromChatMessage(ChatMessage message)
        {
            ChatAttachment attachment = message.Attachments?
                .FirstOrDefault(a => a.FileType == AttachmentType.Photo || a.FileType == AttachmentType.Gif);

            FirebaseChatMessage item =
                attachment is null
                ? (FirebaseChatMessage)new FirebaseTextMessage()
                : attachment.FileType == AttachmentType.Photo
                ? (FirebaseChatMessage)new FirebasePhotoMessage
                  {
                      ContentUrl = attachment.FileUrl,
                      PreviewImage = attachment.PreviewImage,
                      ThumbnailUrl = attachment.ThumbnailUrl,
                  }
                : new FirebaseGifMessage
                  {
                      ContentUrl = attachment.FileUrl,
                      PreviewImage = attachment.PreviewImage,
                  };

            item.Id = message.MessageId;
            item.Text = message.Content;
            item.Timestamp = message.Timestamp;
            item.UserId = message.SenderId;
            item.Reactions = message.Reactions?.ToDictionary(r => r.UserId, _ => true);
            item.Hide = message.HiddenForUsers?.ToDictionary(h => h.Id, _ => true);

            return item;
        }

        public ChatMessage CreateChatMessage(FirebaseChatMessage message)
        {
            Reaction CreateReaction(string userId)
            {
                return new Reaction
                {
                    UserId = userId,
                    Emoji = Emoji.Heart
                };
            }

            ChatUser CreateHideUser(string userId)
            {
                return new ChatUser { Id = userId };
            }

            List<ChatAttachment> attachments = new List<ChatAttachment>();

            if (message is FirebasePhotoMessage photoMessage)
            {
                ChatAttachment photo = new ChatAttachment
                {
                    FileUrl = photoMessage.ContentUrl,
                    ThumbnailUrl = photoMessage.ThumbnailUrl,
                    FileType = message.ContentType == ContentType.Photo ? AttachmentType.Photo : AttachmentType.Gif,
                    PreviewImage = photoMessage.PreviewImage,
                    Timestamp = photoMessage.Timestamp
                };

                attachments.Add(photo);
            }

            ChatMessage item = new ChatMessage
            {
                MessageId = message.Id,
                SenderId = message.UserId,
                Content = message.Text,
                Timestamp = message.Timestamp,
                Attachments = attachments,
                Reactions = message.Reactions?.Keys.Select(CreateReaction).ToList(),
                HiddenForUsers = message.Hide?.Keys.Select(CreateHideUser).ToList()
            };

            return item;
        }

        internal static ChatUser CreateChatUser(FirebaseChatUser chatUser)
        {
            ChatUser item = new ChatUser
            {
                Id = chatUser.Id,
                FirstName = chatUser.FirstName,
                LastName = chatUser.LastName,
                ImageUrl = chatUser.ProfileThumbnailUrl,
                LastSignInTimestamp = chatUser.LastSignInTimestamp
            };

            return item;
        }

        #endregion

        #region FirebaseChatMessageHandler Classes

        protected class FirebaseChatMessageHandler : IFirebaseChildHandler<FirebaseChatMessage>
        {
            private readonly string channelId;
            private readonly WeakReference<FirebaseChatService> chatService;

            public FirebaseChildEvents? AllowedEvents { get; set; }

            public FirebaseChatMessageHandler(string channelId, FirebaseChatService chatService)
            {
                this.channelId = channelId;
                this.chatService = new WeakReference<FirebaseChatService>(chatService);
            }

            public virtual void OnEvent(FirebaseChildEvents eventType, FirebaseChatMessage data, string previousChildKey)
            {
                if (!IsEventAllowed(eventType))
                {
                    return;
                }

                if (chatService.TryGetTarget(out FirebaseChatService service))
                {
                    ChatMessage message = data is null ? null : service.CreateChatMessage(data);
                    ChatMessage oldMessage = previousChildKey is null
                        ? null
                        : new ChatMessage { MessageId = previousChildKey, };

                    switch (eventType)
                    {
                        case FirebaseChildEvents.Added:
                            service.OnChatMessageReceived?.Invoke(
                                this,
                                new ChatMessageEventArgs(channelId, message));

                            break;
                        case FirebaseChildEvents.Changed:
                            service.OnChatMessageUpdated?.Invoke(
                                this,
                                new ChatMessageUpdateEventArgs(channelId, message, oldMessage));

                            break;
                        case FirebaseChildEvents.Removed:
                            service.OnChatMessageRemoved?.Invoke(
                                this,
                                new ChatMessageEventArgs(channelId, message));

                            break;
                    }
                }
            }

            public virtual void OnError(Exception error)
            {
            }

            protected bool IsEventAllowed(FirebaseChildEvents eventType)
            {
                if (AllowedEvents.HasValue)
                {
                    return AllowedEvents.Value.HasFlag(eventType);
                }

                return true;
            }
        }

        #endregion
    }
}

/*
 * Counts the messages in a team chat channel that the signed-in user has not read: those after the
 * message last marked read in channel-last-read/{channel}/{user} (all of them when none is marked),
 * up to MaxCount. Counts are kept per channel, and UnreadCountChanged is raised when their total
 * differs from the total last raised.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Chat
{
	public class TeamChannelUnreadService
	{
		public const int MaxCount = 99;

		protected FirebaseDatabase MessagesDatabase { get; }
		protected FirebaseDatabase LastReadDatabase { get; }
		protected AuthenticationService AuthenticationService { get; }
		protected ConcurrentDictionary<string, int> UnreadCounts { get; } = new();

		int lastRaisedTotal;

		public event EventHandler UnreadCountChanged;

		public TeamChannelUnreadService(AuthenticationService authenticationService)
		{
			AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
			MessagesDatabase = new FirebaseDatabase("channel-messages-v2");
			LastReadDatabase = new FirebaseDatabase("channel-last-read");

			AuthenticationService.LogOutSuccess += (sender, e) =>
			{
				UnreadCounts.Clear();
				RaiseUnreadCountChangedIfNeeded();
			};
		}

		public virtual async Task<int> GetUnreadCountInChannelAsync(string channelId)
		{
			if (string.IsNullOrEmpty(channelId))
			{
				return 0;
			}

			var user = await AuthenticationService.GetAuthenticatedUserAsync(false);
			if (string.IsNullOrEmpty(user?.Uuid))
			{
				return 0;
			}

			var lastRead = await LastReadDatabase.GetAsync<Dictionary<string, long>>($"{channelId}/{user.Uuid}");
			var lastReadMessageId = lastRead?.OrderByDescending(kv => kv.Value).Select(kv => kv.Key).FirstOrDefault();

			var builder = new FirebaseQuery.Builder()
				.WithPath(channelId)
				.OrderedByKey();

			builder = lastReadMessageId is null
				? builder.LimitToLast(MaxCount)
				: builder.WithStartAt(lastReadMessageId).LimitToFirst(MaxCount + 1);

			var messages = await MessagesDatabase.GetItemsAsync<FirebaseChatMessage>(builder.Build());
			var count = Math.Min(MaxCount, messages?.Count(m => m is not null && m.Id != lastReadMessageId) ?? 0);

			UnreadCounts[channelId] = count;
			return count;
		}

		public virtual void ClearUnreadCount(string channelId)
		{
			if (!string.IsNullOrEmpty(channelId))
			{
				UnreadCounts[channelId] = 0;
			}
		}

		public virtual void RaiseUnreadCountChangedIfNeeded()
		{
			var total = UnreadCounts.Values.Sum();
			if (total != lastRaisedTotal)
			{
				lastRaisedTotal = total;
				UnreadCountChanged?.Invoke(this, EventArgs.Empty);
			}
		}
	}
}

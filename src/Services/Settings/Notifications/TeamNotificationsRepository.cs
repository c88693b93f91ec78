/*
 * The per-team notification settings of one user on one device, kept in Firestore under
 * users/{user}/{device}/notifications/teams, one document per team. A team without a document has
 * every notification on. Changes are queued and written together by CommitUpdates.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Settings.Notifications
{
	public class TeamNotificationsRepository : FirestoreRepository<TeamNotificationSettings>
	{
		public string UserId { get; }
		public string DeviceId { get; }

		protected override string CollectionPath => $"users/{UserId}/{DeviceId}/notifications/teams";

		protected ConcurrentDictionary<string, TeamNotificationSettings> PendingUpdates { get; } = new();

		public TeamNotificationsRepository(string userId, string deviceId)
		{
			UserId = userId ?? throw new ArgumentNullException(nameof(userId));
			DeviceId = deviceId ?? throw new ArgumentNullException(nameof(deviceId));
		}

		public override async Task<TeamNotificationSettings> GetAsync(string teamId)
		{
			if (PendingUpdates.TryGetValue(teamId, out var pending))
			{
				return pending;
			}

			return await base.GetAsync(teamId) ?? new TeamNotificationSettings
			{
				Notifications = true,
				Reminders = true,
				Media = true
			};
		}

		public virtual void QueueUpdate(string teamId, TeamNotificationSettings settings)
		{
			PendingUpdates[teamId] = settings;
		}

		public virtual async Task CommitUpdates()
		{
			foreach (var teamId in PendingUpdates.Keys.ToList())
			{
				if (PendingUpdates.TryRemove(teamId, out var settings))
				{
					try
					{
						await UpdateAsync(teamId, settings);
					}
					catch (Exception ex)
					{
						ex.ReportNonFatalException();
					}
				}
			}
		}
	}
}

/*
 * A team's three notification switches; TeamNotificationsRepository sets all three to true when
 * the team has no stored document.
 */
namespace LanvaNix.Services.Settings.Notifications
{
	public class TeamNotificationSettings
	{
		public bool Notifications { get; set; }
		public bool Reminders { get; set; }
		public bool Media { get; set; }
	}
}

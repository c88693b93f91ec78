/*
 * Builds the navigation parameter dictionary that hands a reminder record to the reminder view
 * model under its query property key.
 */
using System.Collections.Generic;

namespace LanvaNix.Features
{
    public static class SendRsvpReminderQueryProperty
    {
        public static Dictionary<string, object>? Create(EventDetailsViewModel.SendRsvpReminderRecord sendRsvpReminderRecord)
        {
            // A null record yields null rather than an empty dictionary.
            if (sendRsvpReminderRecord is not null)
                return new Dictionary<string, object> { { nameof(SendRsvpReminderViewModel.SendRsvpReminderRecord), sendRsvpReminderRecord } };
            else
                return null;
        }
    }
}

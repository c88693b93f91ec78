
/*
 * Defines three CommunityToolkit.Mvvm value-changed messages, two carrying a RosterPersona and one
 * a bool, plus a helper that packs a team and its info into a string-keyed argument dictionary.
 * The message classes only wrap the value passed to their constructor, while the helper adds each
 * non-null argument under a fixed key.
 */
using Microsoft.Extensions.Logging;

using CommunityToolkit.Mvvm.Input;
using System.Text.Json;

using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using LanvaNix;
using LanvaNix.Services;
using Microsoft.Maui.Media;
using MetadataExtractor;

namespace LanvaNix.Features.Roster
{
    #region Message Class

    public class TeamRosterUpdateItemMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<RosterPersona>
    {
        /// <summary>TeamRosterUpdateItemMessage</summary>
        public TeamRosterUpdateItemMessage(RosterPersona value) : base(value) { }
    }

    public class TeamRosterDeleteItemMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<RosterPersona>
    {
        /// <summary>TeamRosterDeleteItemMessage</summary>
        public TeamRosterDeleteItemMessage(RosterPersona value) : base(value) { }
    }

    public class TeamRosterForceUpdateMessage : CommunityToolkit.Mvvm.Messaging.Messages.ValueChangedMessage<bool>
    {
        /// <summary>TeamRosterForceUpdateMessage</summary>
        public TeamRosterForceUpdateMessage(bool value) : base(value) { }
    }

    #endregion


    #region Roster QueryProperty

    public static class RosterQueryProperty
    {
        public static Dictionary<string, object> Create(TSTeam team, TeamInfo teamInfo)
        {
            var args = new Dictionary<string, object>();
            if (team != null) args.Add("TSTeam", team);
            if (teamInfo != null) args.Add("TeamInfo", teamInfo);
            // Returns null rather than an empty dictionary when both arguments are null, so
            // callers must check for null; passing only a team gives one entry under "TSTeam".
            return args.Count == 0 ? null : args;
        }
    }
    #endregion
}

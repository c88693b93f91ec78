/*
 * Supplies the path templates that app links are matched against, with placeholders in braces for
 * the variable parts. PathVars holds the placeholder names as plain strings, so each template's
 * braces must spell a name exactly, as {TeamId} in TeamDetails matches PathVars.TeamId. Event and
 * game details each have two templates, one under /team and one under /teams/{TeamId}/schedule.
 */
namespace LanvaNix.Services.AppLinks.Util
{
    /// <summary>
    /// Path template variables (no time to implement property path replacement, so we use constants)
    /// </summary>
    public static class PathVars
    {
        /// <summary>
        /// TeamId appears in TeamDetails, ChatDetails and all four event and game templates. Under
        /// ChatDetails, the path /team/42/chats/7 lines up TeamId with 42 and ChatId with 7.
        /// </summary>
        public const string TeamId = "TeamId";
        public const string ChatId = "ChatId";
        public const string EventId = "EventId";
        public const string GameId = "GameId";
        /// <summary>
        /// Token is shared by the account activation and magic-link sign-in templates, so the same
        /// name carries two different kinds of token depending on the route.
        /// </summary>
        public const string Token = "Token";
    }

    /// <summary>
    /// App Links route paths
    /// </summary>
    public static class AppLinkRoutes
    {
        /// <summary>
        /// Generic app home route
        /// </summary>
        public const string Home = "/";
        /// <summary>
        /// Personal account details route
        /// </summary>
        public const string Account = "/account";
        /// <summary>
        /// Personal account activation route
        /// </summary>
        public const string AccountActivate = "/account/activate/{Token}";
        /// <summary>
        /// Magic link signin route
        /// </summary>
        public const string MagicLinkSignIn = "/magic_links/{Token}";
        /// <summary>
        /// Chat message details route
        /// </summary>
        public const string ChatDetails = "/team/{TeamId}/chats/{ChatId}";
        /// <summary>
        /// Event details route
        /// </summary>
        public const string EventDetails = "/team/{TeamId}/events/{EventId}";
        /// <summary>
        /// Event details route, alternate
        /// </summary>
        public const string EventDetails2 = "/teams/{TeamId}/schedule/events/{EventId}";
        /// <summary>
        /// Game details route
        /// </summary>
        public const string GameDetails = "/team/{TeamId}/game/{GameId}";
        /// <summary>
        /// Game details route, alternate
        /// </summary>
        public const string GameDetails2 = "/teams/{TeamId}/schedule/games/{GameId}";
        /// <summary>
        /// Report problem route
        /// </summary>
        public const string ReportProblem = "/report-problem";
        /// <summary>
        /// Team details route
        /// </summary>
        public const string TeamDetails = "/team/{TeamId}";
        /// <summary>
        /// User schedule (games and events across all teams) route
        /// </summary>
        public const string UserSchedule = "/user-schedule";
    }
}

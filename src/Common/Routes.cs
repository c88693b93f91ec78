/*
 * Shell navigation paths held on one lazily created shared instance, reached through Instance or
 * GetInstance. The values are readonly instance fields, not constants, so callers read them off
 * that shared object. Their leading slashes differ by group and are used exactly as written, so
 * editing a string changes where navigation goes.
 */
namespace LanvaNix.Common
{
    public class Routes
    {

        /**
         * Use these GLOBAL CONSTANT variables in place of all routes in the app when navigating through Shell
         * via GoToAsync() method. This will prevent any misspellings of routes when navigating.
         * 
        */
        public readonly string RouterPageRoute = "router";
        public readonly string MainPageRoute = "/home";
        public readonly string LoginPageRoute = "/login";
        public readonly string LoginPasswordPageRoute = "/password";
        public readonly string LoginMagicLinkPageRoute = "/magic_link";
        public readonly string CreateAccountPageRoute = "/create_account";

        /**
         * Bottom Navigation Pages
        */
        public readonly string SchedulesRoute = "home/schedules";
        /// <summary>
        /// Tab routes have no leading slash and nest under the home segment, the same as
        /// SchedulesRoute.
        /// </summary>
        public readonly string HomeRoute = "home/team";
        public readonly string AccountRoute = "home/account";
        public readonly string ChatListRoute = "home/chats";


        // Modal stack
        public readonly string SearchTeamRoute = "/search_team";
        public readonly string AddTeamRoute = "/add_team";
        public readonly string CreateOrEditTeamRoute = "/create_edit_team";

        // After creating a new team, navigate through the home tab to the team details
        public readonly string TeamCreatedTeamRoute = "///home/team/team_details";
        /// <summary>
        /// This segment matches the end of TeamCreatedTeamRoute, which reaches the same page
        /// through the home tab. Renaming one means updating the other.
        /// </summary>
        public readonly string TeamDetailsRoute = "/team_details";

        // Schedule/Event details route 
        public readonly string ScheduleRoute = "/schedule";
        public readonly string CalendarSubscriptionRoute = "/calendar_subscription";
        public readonly string EventDetailsRoute = "/event_details";
        public readonly string CreateOrEditEventRoute = "/create_edit_event";
        public readonly string CreateOrEditGameRoute = "/create_edit_game";
        public readonly string ScoreGameRoute = "/score_game";
        public readonly string SendRsvpRemindRoute = "/send_rsvp_reminder";

        // Team roster/member routes
        public readonly string TeamRosterRoute = "/team_roster";
        public readonly string CreateOrEditMemberRoute = "/create_edit_member";
        public readonly string TeamRosterMemberDetailRoute = "/member_detail";

        // Chat messages/member route
        public readonly string ChatRoute = "/chat";
        public readonly string TeamMessagesRoute = "/team_messages";
        public readonly string ViewTeamMessageRoute = "/view_team_message";
        public readonly string ComposeOrReplyTeamMessageRoute = "/compose_reply_team_message";

        // Stats routes
        public readonly string TeamStatsRoute = "/team_stats";
        public readonly string TeamStandingRoute = "/team_standings";

        // News Routes
        public readonly string TeamNewsRoute = "/team_news";
        public readonly string TeamNewsArticleRoute = "/team_article";

        // Gallery routes
        public readonly string TeamGalleriesRoute = "/team_galleries";
        public readonly string TeamGalleryRoute = "/team_gallery";
        public readonly string ManageMediaRoute = "/manage_media";
        public readonly string ViewMediaPageRoute = "/view_media_page";

        // Settings routes
        public readonly string Settings = "/settings";
        public readonly string SettingsTeamNotifications = "/teams_notifications";

        // Developer Mode/Settings Test Hooks
        public readonly string DeveloperMode = "/developer_mode"; // leave "/" in with prepended settings route

        // Guarded section
        public readonly string GuardedAccount = "/guarded_account";
        /// <summary>
        /// EditGuardedProfile and EditGuardedProfileRoute hold different paths, so they cannot be
        /// used in place of each other.
        /// </summary>
        public readonly string EditGuardedProfile = "/edit_guarded_profile";
        public readonly string EditGuardedProfileRoute = "/edit_profile";
        public readonly string AddGuardian = "/add_guardian";
        public readonly string RemoveGuardian = "/remove_guardian";

        // Webview
        public readonly string Webview = "/webview";

        // Color Picker
        public readonly string ColorPickerRoute = "/color_picker";

        // Location Search
        public readonly string LocationSearchRoute = "/location_search";
        public readonly string LocationDetailsRoute = "/location_details";

        // Testing MVVM pages
        public readonly string TestHomePage = "/test/home";
        /// <summary>
        /// This test page sits under the home segment, unlike TestHomePage.
        /// </summary>
        public readonly string ComingSoonPage = "/home/comingsoon";

        public readonly string CollectionPageTest = "/home/home/collectionviewtest";

        public readonly string BlazorTest = "/blazorlab";

        /// <summary>
        /// The constructor is private, so the only instance comes from GetInstance.
        /// </summary>
        private Routes()
        {

        }

        /// <summary>
        /// Stays null until the first GetInstance call.
        /// </summary>
        private static Routes instance;

        /// <summary>
        /// The first call creates the instance, and later calls return that same object.
        /// </summary>
        public static Routes GetInstance()
        {
            if (instance == null)
            {
                instance = new Routes();
            }
            return instance;
        }

        /// <summary>
        /// Each read goes through GetInstance, so it always yields the shared instance.
        /// </summary>
        public static Routes Instance => GetInstance();
    }
}

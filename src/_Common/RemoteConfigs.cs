/*
 * Holds tuning values as static properties with private setters. Nothing in this class assigns
 * them after initialization, so they read as their defaults. Units come only from each property's
 * name.
 */
namespace LanvaNix._Common
{
    public static class RemoteConfigs
    {
        public static int UserAssignmentsPermissionCacheTimeInHours { get; private set; } = 4;

        public static class SEConfigConstant
        {
            /// <summary>
            /// 10080 equals 60 * 24 * 7, the same product CacheSportsXMinutes spells out; in
            /// minutes, that is one week.
            /// </summary>
            public static int ShowFavortieTeamPopUpInXMinutes { get; private set; } = 10080;

            public static int ShowTeamFanPopUpEveryXMinutes { get; private set; } = 10080;

            public static int CacheTeamPhotoGalleryForXMinutes { get; private set; } = 60;

            public static int CacheTeamVideoGalleryForXMinutes { get; private set; } = 60;

            public static int CacheTeamPhotoGalleriesForXMinutes { get; private set; } = 60;

            public static int CacheTeamVideoGalleriesForXMinutes { get; private set; } = 60;

            /// <summary>
            /// The stats and rostering entries default to 5, and the gallery and position entries
            /// to 60.
            /// </summary>
            public static int CacheTeamStandingsForXMinutes { get; private set; } = 5;

            public static int CachePlayerStatsForXMinutes { get; private set; } = 5;

            public static int CachePlayerGameStatsForXMinutes { get; private set; } = 5;

            public static int CacheTeamStatsForXMinutes { get; private set; } = 5;

            public static int CacheRosteringPersonaForXMinutes { get; private set; } = 5;

            public static int CacheSportPositionsXMinutes { get; private set; } = 60;

            public static int CacheSportsXMinutes { get; private set; } = 60 * 24 * 7;
        }
    }
}

/*
 * Wraps a remote team provider with two cache layers: in-process dictionaries for team objects,
 * team info and menu items, and an IBlobCache holding expiring entries for stats, standings,
 * members, galleries and popup timestamps. Most read methods check their cache unless forceUpdate
 * is set, fetch from the provider on a miss, then store the result. Many other methods pass calls
 * straight through to the provider, while team-changing calls write their returned team back into
 * TeamCache. A logout event clears the dictionaries and, on a background task, invalidates the
 * my-teams and gallery entries in the blob cache. GetMyTeamsAsync also fills each team's IsAdmin
 * flag from the user's team and organization permissions before caching.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using static LanvaNix._Common.RemoteConfigs;

namespace LanvaNix.Services
{
    public class TeamService
    {
        /// <summary>
        /// Apart from CacheMyTeamsKey, which InvalidateMyTeamsAsync uses whole, each value below is
        /// a prefix; the methods append ids to it to form the blob cache key.
        /// </summary>
        public const string CacheMyTeamsKey = "CacheMyTeamsKey";
        public const string CacheTeamFanBannerShowKey = "CacheTeamFanBannerShowKey";
        public const string CacheSportStatModulesKey = "CacheSportStatModulesKey";
        public const string CacheTeamStatsKey = "CacheTeamStatsKey";
        public const string CachePlayerStatsKey = "CachePlayerStatsKey";
        public const string CacheSeasonStandingsKey = "CacheSeasonStandingsKey";
        public const string CachePlayerGameStatsKey = "CachePlayerGameStatsKey";
        public const string CacheFavoriteTeamBannerShowKey = "CacheFavoriteTeamBannerShowKey";
        public const string CacheSeasonedTeamMembersKey = "CacheSeasonedTeamMembersKey";
        public const string CacheTeamPhotoGalleriesKey = "CacheTeamPhotoGalleriesKey";
        public const string CacheTeamPhotoGalleryKey = "CacheTeamPhotoGalleryKey";
        public const string CacheTeamVideoGalleriesKey = "CacheTeamVideoGalleriesKey";
        public const string CacheTeamVideoGalleryKey = "CacheTeamVideoGalleryKey";

        /// <summary>
        /// Supplies the logout event and the user permissions that GetMyTeamsAsync uses to set
        /// admin flags.
        /// </summary>
        protected AuthenticationService authenticationService;
        protected SETeamsRefitProviderService teamRefitProvider;
        /// <summary>
        /// Holds time-limited entries; a read of a missing or unreadable key surfaces as an
        /// exception, which every reader below treats as a cache miss.
        /// </summary>
        protected IBlobCache memoryCache;

        /// <summary>
        /// Keyed by team Id; it is filled by GetMyTeamsAsync, GetTeamsAsync, GetTeamByIdAsync and
        /// the update calls, and emptied on logout.
        /// </summary>
        protected ConcurrentDictionary<string, TSTeam> TeamCache { get; }
        /// <summary>
        /// Keyed by the id passed to TeamInfoAsync; entries have no expiry and last until
        /// forceUpdate or logout.
        /// </summary>
        protected Dictionary<string, TeamInfo> TeamInfoCache { get; }
        /// <summary>
        /// Keyed by team id for GetTeamMenuItemsAsync; like TeamInfoCache it only empties on
        /// logout.
        /// </summary>
        protected Dictionary<string, List<TeamDetailsMenuItem>> TeamDetailsMenuCache { get; }

        public TeamService(SETeamsRefitProviderService teamRefitProvider, IBlobCache memoryCache, AuthenticationService authenticationService)
        {
            this.teamRefitProvider = teamRefitProvider;
            this.memoryCache = memoryCache;
            this.authenticationService = authenticationService;

            TeamCache = new ConcurrentDictionary<string, TSTeam>();
            TeamInfoCache = new Dictionary<string, TeamInfo>();
            TeamDetailsMenuCache = new Dictionary<string, List<TeamDetailsMenuItem>>();

            // Removing the handler before adding it keeps at most one copy of this instance's
            // handler on the event.
            this.authenticationService.LogOutSuccess -= AuthenticationService_LogOutSuccess;
            this.authenticationService.LogOutSuccess += AuthenticationService_LogOutSuccess;
        }

        /// <summary>
        /// The blob cache invalidation is started with Task.Run and not awaited, so the
        /// dictionaries are cleared and the handler returns before that invalidation finishes.
        /// </summary>
        void AuthenticationService_LogOutSuccess(object sender, LogOutSuccessEventArgs e)
        {
            // Clear memory cache on logout
            Task.Run(InvalidateMyTeamsAsync);
            TeamCache.Clear();
            TeamInfoCache.Clear();
            TeamDetailsMenuCache.Clear();
        }

        // POST Teams
        public virtual async Task<TSTeam> CreateTeamAsync(CreateTeamRequest request)
        {
            // The created team is not added to TeamCache; a later GetTeamByIdAsync fetches it.
            return await this.teamRefitProvider.CreateTeamAsync(request);
        }

        public virtual async Task<IEnumerable<TSTeam>> SearchTeamsAsync(string q, int page, int perPage)
        {
            // Searches only the two default search systems, which leave out "TeamService"; results
            // are not cached.
            return await this.teamRefitProvider.SearchTeamsAsync(q, page, perPage, GetDefaultSearchOriginatorSystems());
        }

        //Get Teams
        public virtual async Task<BaseResponse<List<TSTeam>>> GetMyTeamsAsync(int page = 1, int itemsPerPage = 25, List<string> originatorSystems = null)
        {
            // Only null selects the three default systems; an empty list is sent unchanged.
            if (originatorSystems == null)
            {
                originatorSystems = GetDefaultOriginatorSystems();
            }

            var getTeamsResult = await this.teamRefitProvider.GetMyTeamsAsync(page, itemsPerPage, originatorSystems);

            // The null-conditional chain makes a null response or null list compare as false, so
            // the permission lookup is skipped when there is nothing to flag.
            if (getTeamsResult?.Result?.Count > 0)
            {
                var userPermission = await authenticationService.GetUserPermissionAsync(false);

                // Team-level permission is checked first by case-insensitive id match, taking the
                // first matching entry; missing permission data yields false. Example: team "AB12"
                // with a TeamPermissions entry "ab12" marked admin becomes IsAdmin true.
                foreach (var team in getTeamsResult?.Result)
                {
                    //Set IsAdmin flag if the user has team level permission
                    team.IsAdmin = userPermission?.TeamPermissions?.FirstOrDefault(x => x.TeamId
                        .Equals(team.Id, StringComparison.InvariantCultureIgnoreCase))?.IsAdmin ?? false;

                    //Set IsAdmin flag if the user has organization level permission
                    if (team.IsAdmin == false
                        && team?.OrgDetails != null)
                    {
                        // Falls back to organization permission only when the team check gave
                        // false and the team has org details; the numeric org id is compared as a
                        // string, so org 42 matches OrgId "42".
                        team.IsAdmin = userPermission?.OrganizationPermissions?.FirstOrDefault(x => x.OrgId
                            .Equals(team.OrgDetails.Id.ToString(), StringComparison.InvariantCultureIgnoreCase))?.IsAdmin ?? false;
                    }
                }
            }

            // The flagged team objects themselves go into TeamCache, so a later cached
            // GetTeamByIdAsync returns them with IsAdmin already set; a null list is ignored.
            await AddTeamsToCache(getTeamsResult?.Result);

            return getTeamsResult;
        }

        public virtual async Task<TSTeam> GetTeamByIdAsync(string teamId, bool forceUpdate = false)
        {
            // A null, empty or whitespace id returns null without touching the cache or the
            // provider.
            if (string.IsNullOrWhiteSpace(teamId) == true)
            {
                return null;
            }

            TSTeam team = null;
            if (!forceUpdate)
            {
                team = await GetTeamFromCache(teamId);
            }

            if (team == null)
            {
                // Reached on a cache miss or when forceUpdate skipped the cache; the fetched team
                // replaces any cached copy.
                team = await teamRefitProvider.GetTeamAsync(teamId, true);
                // A null result is not cached, so the next call for the same id asks the provider
                // again.
                await AddTeamToCache(team);
            }

            return team;
        }

        /// <summary>
        /// Returns cached teams first, in input order, followed by whatever the provider returns
        /// for the rest, so the result order can differ from teamIds. Example: ids [A, B, C] with
        /// only A cached yields A, then the provider's teams for [B, C]. teamIds must not be null.
        /// </summary>
        public virtual async Task<List<TSTeam>> GetTeamsAsync(List<string> teamIds, bool forceUpdate = false, List<string> originatorSystems = null)
        {
            var teams = new List<TSTeam>();
            List<string> missingTeamIds = new List<string>();

            if (!forceUpdate)
            {
                // A duplicate id that is cached is added once per occurrence.
                foreach (var teamId in teamIds)
                {
                    var team = await GetTeamFromCache(teamId);

                    if (team != null)
                    {
                        teams.Add(team);
                    }
                    else
                    {
                        missingTeamIds.Add(teamId);
                    }
                }
            }
            else
            {
                // With forceUpdate every id is requested and the caller's own list is passed to
                // the provider.
                missingTeamIds = teamIds;
            }

            if (missingTeamIds.Any())
            {
                if (originatorSystems == null)
                {
                    originatorSystems = GetDefaultOriginatorSystems();
                }

                var teamResult = await teamRefitProvider.GetTeamsAsync(missingTeamIds, originatorSystems);
                // If the provider returns no result, only the teams found in the cache are
                // returned.
                if (teamResult?.Result != null)
                {
                    teams.AddRange(teamResult.Result);
                    await AddTeamsToCache(teamResult.Result);
                }
            }

            return teams;
        }

        // Update Teams
        public virtual async Task<TSTeam> UpdateTeamInfoAsync(CreateTeamRequest request, string teamId)
        {
            // The updated team from the provider overwrites the cached copy, keeping TeamCache in
            // step with the server.
            var result = await teamRefitProvider.UpdateTeamInfoAsync(request, teamId);
            await AddTeamToCache(result);

            return result;
        }

        // DELETE Teams
        public virtual async Task<bool> DeleteTeamAsync(string teamId)
        {
            var result = await this.teamRefitProvider.DeleteTeamAsync(teamId);
            // Only a provider status of RanToCompletion counts as success; any other status
            // returns false and leaves the cached team in place.
            bool success = result == TaskStatus.RanToCompletion;

            if (success == true)
            {
                await RemoveTeamFromCache(teamId);
            }

            return success;
        }

        // Team Details
        public virtual async Task<TeamInfo> TeamInfoAsync(string nginteamId, bool forceUpdate = false)
        {
            // Cached info is returned without expiry; forceUpdate bypasses it and refreshes the
            // entry.
            if (!forceUpdate && TeamInfoCache.TryGetValue(nginteamId, out TeamInfo ti))
            {
                return ti;
            }
            else
            {
                var result = await this.teamRefitProvider.GetTeamInfoAsync(nginteamId);

                // A null result is not stored, so a later call retries the provider.
                if (result != null)
                    TeamInfoCache[nginteamId] = result;

                return result;
            }
        }

        public virtual async Task<List<TeamDetailsMenuItem>> GetTeamMenuItemsAsync(string teamId, bool forceUpdate = false)
        {
            // Same pattern as TeamInfoAsync: cached menu lists have no expiry and null results are
            // not stored.
            if (!forceUpdate && TeamDetailsMenuCache.TryGetValue(teamId, out List<TeamDetailsMenuItem> tmi))
            {
                return tmi;
            }
            else
            {
                var result = await this.teamRefitProvider.TeamDetailsMenuItemsAsync(teamId);

                if (result != null)
                    TeamDetailsMenuCache[teamId] = result;

                return result;
            }
        }

        public virtual async Task<TeamStats> GetTeamStatsAsync(List<StatModules> sportStatModules, int teamId, int teamInsId, int subseasonId, bool forceUpdate = false)
        {
            // A null module list returns null without reading the cache or calling the provider.
            if (sportStatModules != null)
            {
                var requestModules = sportStatModules.Select(item => item.Id).ToList();

                TeamStats teamStats = null;

                try
                {
                    // The key holds teamId, teamInsId and subseasonId, e.g. teamId 5, teamInsId
                    // 77, subseason 3 gives "CacheTeamStatsKey5_77_3"; the module list is not part
                    // of it, so calls with other modules share the entry.
                    teamStats = await this.memoryCache.GetObject<TeamStats>($"{CacheTeamStatsKey}{teamId}_{teamInsId}_{subseasonId}");
                }
                catch
                {
                    teamStats = null;
                }

                if (teamStats == null || forceUpdate)
                {
                    // Only the module ids, teamInsId and subseasonId reach the provider; teamId
                    // serves only the cache key.
                    teamStats = await this.teamRefitProvider.GetTeamStatsAsync(requestModules, teamInsId, subseasonId);

                    // The result is stored even when null; a stored null reads back as a miss, so
                    // the next call fetches again.
                    await this.memoryCache.InsertObject($"{CacheTeamStatsKey}{teamId}_{teamInsId}_{subseasonId}", teamStats, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamStatsForXMinutes));
                }

                return teamStats;
            }

            return null;
        }

        public virtual async Task<List<Stat>> GetPlayerStatsAsync(List<StatModules> sportStatModules, int teamId, int teamInsId, int subseasonId, bool forceUpdate = false)
        {
            // Mirrors GetTeamStatsAsync: a null module list returns null, and the key is built
            // from the same three ids under its own prefix.
            if (sportStatModules != null)
            {
                var requestModules = sportStatModules.Select(item => item.Id).ToList();

                List<Stat> playerStats = null;

                try
                {
                    playerStats = await this.memoryCache.GetObject<List<Stat>>($"{CachePlayerStatsKey}{teamId}_{teamInsId}_{subseasonId}");
                }
                catch
                {
                    playerStats = null;
                }

                if (playerStats == null || forceUpdate)
                {
                    playerStats = await this.teamRefitProvider.GetPlayerStatsAsync(requestModules, teamInsId, subseasonId);

                    // Expiry comes from its own setting, separate from the team stats setting.
                    await this.memoryCache.InsertObject($"{CachePlayerStatsKey}{teamId}_{teamInsId}_{subseasonId}", playerStats, TimeSpan.FromMinutes(SEConfigConstant.CachePlayerStatsForXMinutes));
                }

                return playerStats;
            }

            return null;
        }

        /// <summary>
        /// Keyed by player id alone, so different module lists for one player share a cached entry.
        /// </summary>
        public virtual async Task<List<PlayerGameStats>> GetPlayerGameStatsAsync(List<StatModules> sportStatModules, string playerId, bool forceUpdate = false)
        {
            if (sportStatModules != null)
            {
                var requestModules = sportStatModules.Select(item => item.Id).ToList();

                List<PlayerGameStats> playerGameStats = null;

                try
                {
                    playerGameStats = await this.memoryCache.GetObject<List<PlayerGameStats>>(CachePlayerGameStatsKey + playerId);
                }
                catch
                {
                    playerGameStats = null;
                }

                if (playerGameStats == null || forceUpdate)
                {
                    playerGameStats = await this.teamRefitProvider.GetPlayerGameStatsAsync(requestModules, playerId);

                    await this.memoryCache.InsertObject(CachePlayerGameStatsKey + playerId, playerGameStats, TimeSpan.FromMinutes(SEConfigConstant.CachePlayerGameStatsForXMinutes));
                }

                return playerGameStats;
            }

            return null;
        }

        public virtual async Task<List<StatModules>> GetStatModulesAsync(TeamInfo teamInfo, bool forceUpdate = false)
        {
            // teamInfo must not be null; only its SportId is used, so all teams of one sport share
            // the modules entry.
            var sportId = teamInfo.SportId;

            List<StatModules> statModules = null;

            try
            {
                statModules = await this.memoryCache.GetObject<List<StatModules>>($"{CacheSportStatModulesKey}{sportId}");
            }
            catch
            {
                statModules = null;
            }

            if (statModules == null || forceUpdate)
            {
                statModules = await this.teamRefitProvider.GetStatModulesAsync(sportId);

                // 1440 minutes keeps the sport's module list for 24 hours.
                await this.memoryCache.InsertObject($"{CacheSportStatModulesKey}{sportId}", statModules, TimeSpan.FromMinutes(1440));
            }

            return statModules;
        }

        public virtual async Task<List<Standings>> GetStandingsAsync(int subSeasonId, int teamInstanceId, bool forceUpdate = false)
        {
            List<Standings> standings = null;

            try
            {
                // The key contains only teamInstanceId; subSeasonId is sent to the provider but
                // plays no part in the cache lookup.
                standings = await this.memoryCache.GetObject<List<Standings>>($"{CacheSeasonStandingsKey}{teamInstanceId}");
            }
            catch
            {
                standings = null;
            }

            if (standings == null || forceUpdate)
            {
                standings = await this.teamRefitProvider.GetStandingsAsync(subSeasonId, teamInstanceId);

                await this.memoryCache.InsertObject($"{CacheSeasonStandingsKey}{teamInstanceId}", standings, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamStandingsForXMinutes));
            }

            return standings;
        }

        public virtual async Task<List<TeamNewsArticle>> GetTeamNewsArticlesAsync(string teamNginId, int limit = 1000, int page = 1)
        {
            return await this.teamRefitProvider.GetTeamNewsArticlesAsync(teamNginId, limit, page);
        }

        public virtual async Task<List<SeasonedTeamMember>> GetSeasonedTeamMembersAsync(int seasonId, int teamId, int perPage = 250, bool forceUpdate = false)
        {
            List<SeasonedTeamMember> teamMembers = null;

            // Key combines teamId and seasonId, e.g. team 9, season 4 gives
            // "CacheSeasonedTeamMembersKey9_4"; perPage is not part of it.
            string cacheKey = $"{CacheSeasonedTeamMembersKey}{teamId}_{seasonId}";

            try
            {
                teamMembers = await this.memoryCache.GetObject<List<SeasonedTeamMember>>(cacheKey);
            }
            catch
            {
                teamMembers = null;
            }

            if (teamMembers == null || forceUpdate)
            {
                teamMembers = await this.teamRefitProvider.GetSeasonedTeamMembersAsync(seasonId, teamId, perPage);

                // Members are kept for 1440 minutes, i.e. 24 hours, unless forceUpdate refreshes
                // them.
                await this.memoryCache.InsertObject(cacheKey, teamMembers, TimeSpan.FromMinutes(1440));
            }

            return teamMembers;
        }

        public virtual async Task<List<TeamPhotoGallery>> GetTeamPhotoGalleriesAsync(string objectId, string objectType = "team_instance", bool forceUpdate = false)
        {
            List<TeamPhotoGallery> teamPhotoGalleries = null;

            // Only objectId is in the key, so objectType plays no part in the lookup.
            string cacheKey = CacheTeamPhotoGalleriesKey + objectId;

            try
            {
                teamPhotoGalleries = await this.memoryCache.GetObject<List<TeamPhotoGallery>>(cacheKey);
            }
            catch
            {
                teamPhotoGalleries = null;
            }

            if (teamPhotoGalleries == null || forceUpdate)
            {
                teamPhotoGalleries = await this.teamRefitProvider.GetTeamPhotoGalleriesAsync(objectId, objectType);

                // Gallery lists of this type are also wiped on logout through InvalidateAllObjects
                // in InvalidateMyTeamsAsync.
                await this.memoryCache.InsertObject(cacheKey, teamPhotoGalleries, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamPhotoGalleriesForXMinutes));
            }

            return teamPhotoGalleries;
        }

        public virtual async Task<List<TeamGalleryPhoto>> GetTeamPhotoGalleryAsync(string galleryId, bool forceUpdate = false)
        {
            List<TeamGalleryPhoto> teamPhotoGallery = null;

            // Keyed by gallery id; the photo list is cached with its own expiry setting.
            string cacheKey = CacheTeamPhotoGalleryKey + galleryId;

            try
            {
                teamPhotoGallery = await this.memoryCache.GetObject<List<TeamGalleryPhoto>>(cacheKey);
            }
            catch
            {
                teamPhotoGallery = null;
            }

            if (teamPhotoGallery == null || forceUpdate)
            {
                teamPhotoGallery = await this.teamRefitProvider.GetTeamPhotoGalleryAsync(galleryId);

                await this.memoryCache.InsertObject(cacheKey, teamPhotoGallery, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamPhotoGalleryForXMinutes));
            }

            return teamPhotoGallery;
        }

        public virtual async Task<List<TeamVideoGallery>> GetTeamVideoGalleriesAsync(string objectId, string objectType = "team_instance", bool forceUpdate = false)
        {
            List<TeamVideoGallery> teamVideoGalleries = null;

            // Same scheme as the photo galleries, under the video prefix and with objectType left
            // out of the key.
            string cacheKey = CacheTeamVideoGalleriesKey + objectId;

            try
            {
                teamVideoGalleries = await this.memoryCache.GetObject<List<TeamVideoGallery>>(cacheKey);
            }
            catch
            {
                teamVideoGalleries = null;
            }

            if (teamVideoGalleries == null || forceUpdate)
            {
                teamVideoGalleries = await this.teamRefitProvider.GetTeamVideoGalleriesAsync(objectId, objectType);

                await this.memoryCache.InsertObject(cacheKey, teamVideoGalleries, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamVideoGalleriesForXMinutes));
            }

            return teamVideoGalleries;
        }

        public virtual async Task<List<TeamGalleryVideo>> GetTeamVideoGalleryAsync(string galleryId, bool forceUpdate = false)
        {
            List<TeamGalleryVideo> teamVideoGallery = null;

            // Keyed by gallery id; like the other gallery lists it is also removed on logout.
            string cacheKey = CacheTeamVideoGalleryKey + galleryId;

            try
            {
                teamVideoGallery = await this.memoryCache.GetObject<List<TeamGalleryVideo>>(cacheKey);
            }
            catch
            {
                teamVideoGallery = null;
            }

            if (teamVideoGallery == null || forceUpdate)
            {
                teamVideoGallery = await this.teamRefitProvider.GetTeamVideoGalleryAsync(galleryId);

                await this.memoryCache.InsertObject(cacheKey, teamVideoGallery, TimeSpan.FromMinutes(SEConfigConstant.CacheTeamVideoGalleryForXMinutes));
            }

            return teamVideoGallery;
        }

        public virtual async Task<AssetsPresignResponse> PostAssetsPresignAsync(AssetsPresignRequest body)
        {
            return await this.teamRefitProvider.PostAssetsPresignAsync(body);
        }

        public virtual async Task<TSTeam> PutTeamAvatarImageAsync(string teamId, UpdateTeamAvatarImageRequest body)
        {
            var result = await this.teamRefitProvider.PutTeamAvatarImageAsync(teamId, body);
            // The returned team, with its new avatar, replaces the cached copy.
            await AddTeamToCache(result);

            return result;
        }

        public virtual async Task<bool> FavoriteTeamAsync(string teamId, FavoriteTeamRequest request)
        {
            return await this.teamRefitProvider.FavortieTeamAsync(teamId, request);
        }

        public virtual async Task<bool> RemoveFavoriteTeamAsync(string teamId)
        {
            // The provider returns an HTTP response; only a 2xx status yields true, and other
            // statuses return false here.
            var result = await this.teamRefitProvider.RemoveFavortieTeamAsync(teamId);
            return result.IsSuccessStatusCode;
        }

        /// <summary>
        /// Acts as a throttle: only the existence of the timed entry matters, not the stored time.
        /// If the setting were 60 minutes, calls at minute 0, 30 and 61 would return true, false
        /// and true. forceUpdate returns true and restarts the window.
        /// </summary>
        public virtual async Task<bool> IsTimeToShowFanPopUpAsync(string teamId, bool forceUpdate = false)
        {
            DateTime? lastTime = null;
            try
            {
                var settings = await this.memoryCache.GetObject<DateTime>(CacheTeamFanBannerShowKey + teamId);
                lastTime = settings;
            }
            catch
            {
                // doesn't exist
                lastTime = null;
            }

            // Storing the timestamp with an expiry is what starts the quiet period for this team.
            if (!lastTime.HasValue || forceUpdate)
            {
                // insert
                await this.memoryCache.InsertObject<DateTime>(CacheTeamFanBannerShowKey + teamId, DateTime.Now, TimeSpan.FromMinutes(SEConfigConstant.ShowTeamFanPopUpEveryXMinutes));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same throttle as the fan popup, with its own key prefix and interval setting.
        /// </summary>
        public virtual async Task<bool> IsTimeToShowFavoriteTeamPopUpAsync(string teamId, bool forceUpdate = false)
        {
            DateTime? lastTime = null;
            try
            {
                var settings = await this.memoryCache.GetObject<DateTime>(CacheFavoriteTeamBannerShowKey + teamId);
                lastTime = settings;
            }
            catch
            {
                // doesn't exist
                lastTime = null;
            }

            if (!lastTime.HasValue || forceUpdate)
            {
                // insert
                await this.memoryCache.InsertObject<DateTime>(CacheFavoriteTeamBannerShowKey + teamId, DateTime.Now, TimeSpan.FromMinutes(SEConfigConstant.ShowFavortieTeamPopUpInXMinutes));
                return true;
            }

            return false;
        }

        public virtual async Task<TeamMessage> PostTeamMessageAsync(PostTeamMessage body)
        {
            return await this.teamRefitProvider.PostTeamMessageAsync(body);
        }

        /// <summary>
        /// Defaults ask for page 1 of 30 Inbox messages, newest first by creation time.
        /// </summary>
        public virtual async Task<List<TeamMessage>> GetTeamMessagesAsync(int teamId, int page = 1, int perPage = 30, string sortDirection = "desc", string type = "Inbox", string sortColumn = "messages.created_at")
        {
            return await this.teamRefitProvider.GetTeamMessagesAsync(teamId, page, perPage, sortDirection, type, sortColumn);
        }

        public virtual async Task<TeamMessage> UpdateTeamMessageAsync(int messageId, UpdateTeamMessage body)
        {
            return await this.teamRefitProvider.UpdateTeamMessageAsync(messageId, body);
        }

        /// <summary>
        /// Returns a completed task; being virtual and Task-returning, an override can back the
        /// lookup with asynchronous storage.
        /// </summary>
        protected virtual Task<TSTeam> GetTeamFromCache(string teamId)
        {
            TeamCache.TryGetValue(teamId, out TSTeam team);

            return Task.FromResult(team);
        }

        protected virtual Task AddTeamToCache(TSTeam team)
        {
            // Teams without an Id are skipped; a team with an existing Id replaces the earlier
            // entry.
            if (team?.Id != null)
            {
                TeamCache[team.Id] = team;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Null lists and null or Id-less teams are ignored; within one list a later team with the
        /// same Id wins.
        /// </summary>
        protected virtual Task AddTeamsToCache(IEnumerable<TSTeam> teams)
        {
            if (teams != null)
            {
                foreach (var team in teams)
                {
                    if (team?.Id != null)
                    {
                        TeamCache[team.Id] = team;
                    }
                }
            }

            return Task.CompletedTask;
        }

        protected virtual Task RemoveTeamFromCache(string teamId)
        {
            // Removing an id that is not cached does nothing.
            TeamCache.TryRemove(teamId, out TSTeam teamToRemove);

            return Task.CompletedTask;
        }

        public virtual async Task<bool> DeleteGalleryMediaItemAsync(string mediaId, bool isVideo)
        {
            var deleteResult = await this.teamRefitProvider.DeleteGalleryMediaItemAsync(mediaId, isVideo);

            // As with team deletion, only RanToCompletion counts as success.
            return deleteResult.Equals(TaskStatus.RanToCompletion);
        }

        public virtual async Task<AWSSignedUrl> PostS3SignedUrlAsync(string s3Key)
        {
            return await this.teamRefitProvider.PostS3SignedUrlAsync(s3Key);
        }

        public virtual async Task<TeamGalleryMedia> PostGalleryMediaAsync (BaseGalleryMediaRequest body)
        {
            return await this.teamRefitProvider.PostGalleryMediaAsync(body);
        }

        public virtual async Task<TeamGalleryMedia> UpdateGalleryMediaAsync (BaseGalleryMediaRequest body, string mediaId)
        {
            return await this.teamRefitProvider.UpdateGalleryMediaAsync(body, mediaId);
        }

        /// <summary>
        /// Removes the my-teams entry under both a team list and a team-info list type, then every
        /// cached photo and video gallery list whatever its key; stats, standings, members and
        /// popup timestamps are not cleared here.
        /// </summary>
        public virtual async Task InvalidateMyTeamsAsync()
        {
            await this.memoryCache.InvalidateObject<IList<TSTeam>>(TeamService.CacheMyTeamsKey);
            await this.memoryCache.InvalidateObject<IList<TeamInfo>>(TeamService.CacheMyTeamsKey);

            await this.memoryCache.InvalidateAllObjects<List<TeamPhotoGallery>>();
            await this.memoryCache.InvalidateAllObjects<List<TeamGalleryPhoto>>();

            await this.memoryCache.InvalidateAllObjects<List<TeamVideoGallery>>();
            await this.memoryCache.InvalidateAllObjects<List<TeamGalleryVideo>>();
        }

        protected virtual List<string> GetDefaultSearchOriginatorSystems()
        {
            // A new list is built on each call, so a caller changing it does not affect later
            // calls.
            return new List<string>() { "Ngin", "StatNgin" };
        }

        /// <summary>
        /// Adds "TeamService" to the search defaults; used when GetMyTeamsAsync or GetTeamsAsync
        /// receive null systems.
        /// </summary>
        protected virtual List<string> GetDefaultOriginatorSystems()
        {
            return new List<string>() { "Ngin", "StatNgin", "TeamService" };
        }
    }
}

/*
 * Fetches team rosters, roster members, sports and sport positions through the injected roster
 * provider and caches the results at two levels. Rosters looked up by team id or team-instance id
 * are held in per-instance dictionaries that live as long as this service. Sports, sport positions
 * and rostering personas go into the Akavache blob cache with expiry times. The remaining calls
 * forward member changes to the provider and report only whether it returned a response. A
 * forceUpdate flag on the cached getters skips the cache read and stores the fresh result.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Akavache;
using LanvaNix.Services.Authentication;
using System.Reactive.Linq;
using LanvaNix.Services;
using Refit;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;
using static LanvaNix._Common.RemoteConfigs;

namespace LanvaNix.Services
{
    public class RosterService
    {
        protected AuthenticationService authenticationService;

        /// <summary>
        /// nameof yields the constant's own name, so each key is its own name; sport positions and
        /// personas append an id to it, e.g. sportId 7 gives "CacheSportPositionsKey7".
        /// </summary>
        public const string CacheSportPositionsKey = nameof(CacheSportPositionsKey);
        public const string CacheSportsKey = nameof(CacheSportsKey);
        public const string CacheRosteringPersonaKey = nameof(CacheRosteringPersonaKey);

        /// <summary>
        /// Dictionary caches keyed by id; entries are never removed, only added or overwritten by
        /// forced refreshes.
        /// </summary>
        protected Dictionary<string, RosteringPersona> RosteringPersonaCache { get; set; }
        protected Dictionary<string, Roster> RosterCache { get; set; }
        protected Dictionary<int, TeamInstanceRoster> TeamInstanceRosterCache { get; set; }
        protected Dictionary<int, SportPosition> SportPositionsCache { get; set; }

        protected SERosterRefitProviderService rosterRefitProvider;
        protected IBlobCache memoryCache;

        /// <summary>
        /// Every dictionary cache starts empty here, so cached rosters last only as long as this
        /// instance.
        /// </summary>
        public RosterService(SERosterRefitProviderService rosterRefitProvider, IBlobCache memoryCache, AuthenticationService authenticationService)
        {
            this.rosterRefitProvider = rosterRefitProvider;
            this.memoryCache = memoryCache;
            this.authenticationService = authenticationService;
            RosteringPersonaCache = new Dictionary<string, RosteringPersona>();
            RosterCache = new Dictionary<string, Roster>();
            SportPositionsCache = new Dictionary<int, SportPosition>();
            TeamInstanceRosterCache = new Dictionary<int, TeamInstanceRoster>();
        }

        /// <summary>
        /// Returns the cached roster unless forceUpdate is set. Otherwise it fetches from the
        /// provider. A null fetch result is returned but not cached, so the next call asks the
        /// provider again.
        /// </summary>
        public virtual async Task<Roster> GetTeamRosterByIdAsync(string teamId, bool forceUpdate = false)
        {
            // A null, empty or whitespace id returns null without calling the provider or touching
            // the cache.
            if (string.IsNullOrWhiteSpace(teamId))
            {
                return null;
            }
            if (!forceUpdate && RosterCache.TryGetValue(teamId, out var memberRoster))
            {
                return memberRoster;
            }

            var result = await this.rosterRefitProvider.GetTeamRosterByIdAsync(teamId);
            if (result != null)
            {
                // Add only runs for a new key; on a forced refresh of an existing key the indexer
                // below overwrites it instead, since Add would throw on a duplicate.
                if (!RosterCache.ContainsKey(teamId))
                {
                    RosterCache.Add(teamId, result);
                }
                if (forceUpdate)
                {
                    RosterCache[teamId] = result;
                }
            }

            return result;
        }

        /// <summary>
        /// Same cache-then-fetch flow as the team-id lookup, keyed by the integer team-instance id,
        /// with no guard on the id value.
        /// </summary>
        public virtual async Task<TeamInstanceRoster> GetTeamRosterByTeamInstanceIdAsync(int teamInstanceId, bool forceUpdate = false)
        {
            if (!forceUpdate && TeamInstanceRosterCache.TryGetValue(teamInstanceId, out var teamInstanceRoster))
            {
                return teamInstanceRoster;
            }

            var result = await this.rosterRefitProvider.GetTeamRosterByTeamInstanceIdAsync(teamInstanceId);
            if (result != null)
            {
                if (!TeamInstanceRosterCache.ContainsKey(teamInstanceId))
                {
                    TeamInstanceRosterCache.Add(teamInstanceId, result);
                }
                if (forceUpdate)
                {
                    TeamInstanceRosterCache[teamInstanceId] = result;
                }
            }

            return result;
        }

        public virtual async Task<bool> RosterInviteRemindByIdAsync(string memberId)
        {
            var result = await this.rosterRefitProvider.RosterInviteRemindByIdAsync(memberId);
            // Success here means only that the provider returned a non-null response; its content
            // is not inspected.
            return result != null;
        }

        public virtual async Task<bool> DeleteRosteredPersonaByIdAsync(string memberId)
        {
            var result = await this.rosterRefitProvider.DeleteRosteredPersonaByIdAsync(memberId);
            return result != null;
        }

        public virtual async Task<bool> UpdateRosteredPersonaEmailAddressAsync(string memberId, RosterInviteRemindResponse emailAddress)
        {
            var result = await this.rosterRefitProvider.UpdateRosteredPersonaEmailAddressAsync(memberId, emailAddress);
            return result != null;
        }

        public virtual async Task<bool> AddRosteredPersonaEmailAddressAsync(string memberId, RosterInviteRemindResponse emailAddress)
        {
            var result = await this.rosterRefitProvider.AddRosteredPersonaEmailAddressAsync(memberId, emailAddress);
            return result != null;
        }

        public virtual async Task<RosterPersona> UpdateRosteringPersonaByIdAsync(string memberId, RosteringPersonaRequest updatedPersona)
        {
            var result = await this.rosterRefitProvider.UpdateRosteringPersonaByIdAsync(memberId, updatedPersona);
            if (result != null)
            {
                // Stores the updated persona for one hour under the same key pattern that
                // RosteringPersonasByIdAsync reads, keyed by the persona id in the response.
                await this.memoryCache.InsertObject($"{CacheRosteringPersonaKey}{result.PersonaId}", result, TimeSpan.FromHours(1));
            }
            return result;
        }

        public virtual async Task<RosterPersona> AddRosteredPersonaAsync(RosteringPersonaRequest updatedPersona)
        {
            var result = await this.rosterRefitProvider.AddRosteredPersonaAsync(updatedPersona);
            return result;
        }

        public virtual async Task<List<SportPosition>> GetSportPositionsAsync(int sportId, bool forceUpdate = false)
        {
            List<SportPosition> sportPositions = null;

            // Akavache's GetObject faults when the key is missing or expired, so the catch turns a
            // cache miss or unreadable entry into null.
            try
            {
                sportPositions = await this.memoryCache.GetObject<List<SportPosition>>($"{CacheSportPositionsKey}{sportId}");
            }
            catch
            {
                sportPositions = null;
            }
            if (sportPositions == null || forceUpdate)
            {
                sportPositions = await this.rosterRefitProvider.GetSportPositionsAsync(sportId);
                // An empty or null provider result is returned but not cached, so each later call
                // fetches again until positions exist.
                if (sportPositions?.Count > 0)
                {
                    // The cache lifetime in minutes comes from the remote configuration constant,
                    // and the key includes the sport id so each sport is cached separately.
                    await this.memoryCache.InsertObject($"{CacheSportPositionsKey}{sportId}", sportPositions, TimeSpan.FromMinutes(SEConfigConstant.CacheSportPositionsXMinutes));
                }
            }

            return sportPositions;
        }

        public virtual async Task<List<Sport>> GetSportsAsync(bool forceUpdate = false)
        {
            List<Sport> sports = null;

            try
            {
                sports = await this.memoryCache.GetObject<List<Sport>>(CacheSportsKey);
            }
            catch
            {
                sports = null;
            }
            // forceUpdate fetches even when a cached list was found, and a non-empty result
            // replaces the cached entry.
            if (sports == null || forceUpdate)
            {
                sports = await this.rosterRefitProvider.GetSportsAsync();
                if (sports?.Count > 0)
                {
                    await this.memoryCache.InsertObject(CacheSportsKey, sports, TimeSpan.FromMinutes(SEConfigConstant.CacheSportsXMinutes));
                }
            }

            return sports;
        }

        /// <summary>
        /// Reads the persona from the blob cache first. On a miss, an unreadable entry or
        /// forceUpdate it fetches from the provider and caches any non-null result for the
        /// configured minutes.
        /// </summary>
        public virtual async Task<RosteringPersona> RosteringPersonasByIdAsync(string personaId, bool forceUpdate = false)
        {
            RosteringPersona persona = null;

            // cached
            try
            {
                // The key is the constant name followed directly by the persona id, matching the
                // key written by UpdateRosteringPersonaByIdAsync.
                persona = await this.memoryCache.GetObject<RosteringPersona>(CacheRosteringPersonaKey + personaId);
            }
            catch
            {
                persona = null;
            }
            if (persona is null || forceUpdate)
            {
                persona = await this.rosterRefitProvider.RosteringPersonasByIdAsync(personaId.ToString());
                if (persona != null)
                {
                    // A null persona is not cached, so a missing persona is requested from the
                    // provider on every call.
                    await this.memoryCache.InsertObject(CacheRosteringPersonaKey + personaId, persona, TimeSpan.FromMinutes(SEConfigConstant.CacheRosteringPersonaForXMinutes));
                }
            }

            return persona;
        }
    }
}

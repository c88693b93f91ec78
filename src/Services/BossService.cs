/*
 * Returns the sports list, reading it from an Akavache blob cache and fetching it from the
 * provider on a miss or when forced. Lists are kept in the cache for one hour.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class BossService
    {
        protected AuthenticationService authenticationService;
        public const string CacheSESportsKey = "CacheSESportsKey";

        protected IBlobCache memoryCache;
        protected SEBossRefitProviderService bossRefitProvider;

        protected Dictionary<string, TSTeam> TeamCache { get; set; }

        public BossService(SEBossRefitProviderService bossRefitProvider, IBlobCache memoryCache, AuthenticationService authenticationService)
        {
            this.bossRefitProvider = bossRefitProvider;
            this.memoryCache = memoryCache;
            this.authenticationService = authenticationService;
            TeamCache = new Dictionary<string, TSTeam>();
        }

        public virtual async Task<List<SESport>> GetSportsAsync(bool forceUpdate = false)
        {
            List<SESport> response;

            // A key that is absent or expired makes GetObject throw, and any read failure is
            // treated here as a cache miss.
            try
            {
                response = await memoryCache.GetObject<List<SESport>>(CacheSESportsKey);
            }
            catch
            {
                response = null;
            }

            // forceUpdate skips the cached value but still writes the fresh list back to the
            // cache.
            if (response == null || forceUpdate)
            {
                // The provider returns null rather than throwing when the request fails.
                response = await bossRefitProvider.GetSportsAsync();

                // Null or empty lists are not cached, so the next call tries the server again
                // instead of serving an empty result for an hour.
                if (response?.Count > 0)
                {
                    await memoryCache.InsertObject(CacheSESportsKey, response, TimeSpan.FromHours(1));
                }
            }

            return response;
        }
    }
}

/*
 * Merges an organization's venues from the location endpoint with a per-user venue list kept in
 * the local Akavache cache, and keeps that cache in step. GetOrganizationLocationsAsync fetches
 * both lists, drops cached entries the server now returns, and writes the pruned cache back.
 * SaveLocationInCacheAsync appends one venue through the same read-then-write pair. With no
 * signed-in user nothing is read or stored, and failures are reported as non-fatal rather than
 * thrown.
 */
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Models;
using LanvaNix.Services.Authentication;

namespace LanvaNix.Services
{
    public class LocationService
    {
        /// <summary>
        /// Prefix of the cache key; a hyphen and the user's Uuid follow it, giving one venue list
        /// per user.
        /// </summary>
        public const string LocalVanuesByUserKey = "LocalVanuesByUserKey";

        protected Akavache.IBlobCache LocalCache { get; }
        protected SELocationRefitProviderServices LocationProvider { get; }
        protected AuthenticationService AuthenticationService { get; }


        public LocationService(Akavache.IBlobCache localCache, SELocationRefitProviderServices locationProvider, AuthenticationService authenticationService)
        {
            LocalCache = localCache ?? throw new ArgumentNullException(nameof(localCache));
            LocationProvider = locationProvider ?? throw new ArgumentNullException(nameof(locationProvider));
            AuthenticationService = authenticationService ?? throw new ArgumentNullException(nameof(authenticationService));
        }


        /// <summary>
        /// Server venues come first, then the remaining cached ones. Example: server ids 5 and 7
        /// with cached ids 0, 5 and 9 give 5, 7, 0, 9, and the cache is rewritten as 0, 9. If the
        /// server call throws, the list comes back empty.
        /// </summary>
        public virtual async Task<List<Venue>> GetOrganizationLocationsAsync(int orgId)
        {
            var result = new List<Venue>();

            try
            {
                var locationsResponse = await LocationProvider.GetVenuesAsync(orgId);
                var cachedVenues = await GetCachedVenuesAsync();

                // Pruning only happens when both lists have items; if the server returns nothing,
                // every cached venue is kept and appended.
                if ((locationsResponse?.Result?.Count > 0) && (cachedVenues?.Count > 0))
                {
                    // Venues with Id 0 cannot be matched by Id, so they always stay; any other
                    // cached venue whose Id the server already returned is dropped so it is not
                    // listed twice.
                    cachedVenues = cachedVenues?.Where(x => (x.Id == 0) || (locationsResponse.Result.Exists(y => y.Id == x.Id) == false))?.ToList();

                    if (cachedVenues == null)
                        cachedVenues = new List<Venue>();
                }

                var fromEndpoints = (locationsResponse?.Result ?? new List<Venue>());

                result.AddRange(fromEndpoints);
                result.AddRange(cachedVenues);

                // Not awaited, so the method returns without waiting for the write;
                // UpdateCachedVenuesAsync reports its own failures.
                _ = UpdateCachedVenuesAsync(cachedVenues);
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException(TAG: "GetOrganizationLocationsAsync");
            }

            return result;
        }


        /// <summary>
        /// The result is never null: it is empty when there is no signed-in user, when nothing is
        /// stored under the key, or when the read fails.
        /// </summary>
        public virtual async Task<List<Venue>> GetCachedVenuesAsync()
        {
            List<Venue>? result = new();

            try
            {
                // Fetch local snapshot
                var user = await AuthenticationService.GetAuthenticatedUserAsync(showLogin: false);

                if (user is not null)
                {
                    var key = $"{LocalVanuesByUserKey}-{user.Uuid}";

                    try
                    {
                        var localSnapshot = await LocalCache.GetObject<List<Venue>>(key);

                        result = localSnapshot ?? new();
                    }
                    catch (Exception ex)
                    {
                        ex.ReportNonFatalException(TAG: "GetCachedVenuesAsync");
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException(TAG: "GetCachedVenuesAsync");
            }

            return result;
        }


        /// <summary>
        /// Replaces the whole stored list for the current user; with no signed-in user nothing is
        /// written.
        /// </summary>
        public virtual async Task UpdateCachedVenuesAsync(List<Venue> venues)
        {
            // Store new ones
            try
            {
                var user = await AuthenticationService.GetAuthenticatedUserAsync(showLogin: false);

                if (user is not null)
                {
                    var key = $"{LocalVanuesByUserKey}-{user.Uuid}";
                    await LocalCache.InsertObject<List<Venue>>(key, venues);
                }
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException(TAG: "UpdateCachedVenuesAsync");
            }
        }


        /// <summary>
        /// Appends without checking for an existing entry with the same Id;
        /// GetOrganizationLocationsAsync later drops it once the server returns that Id.
        /// </summary>
        public virtual async Task SaveLocationInCacheAsync(Venue venue)
        {
            try
            {
                var cachedVenues = await GetCachedVenuesAsync();
                cachedVenues.Add((Venue)venue);
                await UpdateCachedVenuesAsync(cachedVenues);
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException(TAG: "SaveLocationInCacheAsync");
            }
        }

        /// <summary>
        /// Returns the sub-venues for venueId, or an empty list when the response or its Result is
        /// null or empty, or the call fails.
        /// </summary>
        public virtual async Task<List<SubVenue>> GetSubvenuesAsync(int venueId)
        {
            List<SubVenue> result = new();

            try
            {
                var subvenuesResponse = await LocationProvider.GetSubVenuesAsync(venueId);

                if (subvenuesResponse?.Result?.Count > 0)
                {
                    result.AddRange(subvenuesResponse.Result);
                }
            }
            catch (Exception ex)
            {
                ex.ReportNonFatalException(TAG: "GetSubvenuesAsync");
            }

            return result;
        }
    }
}

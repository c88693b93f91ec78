/*
 * Wraps Google Places autocomplete and place-details lookups. Both use one session token, which is
 * set in the constructor and replaced after each details request, so every prediction request
 * before a details request shares a token. Place details are cached in the blob cache per place
 * ID. Failures come back as an empty list or null rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Akavache;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class GooglePlaceService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GooglePlaceService"/> class.
        /// </summary>
        /// <param name="refitProvider">Refit provider.</param>
        /// <param name="localCache">Local cache.</param>
        public GooglePlaceService(GoogleRefitProviderService refitProvider, IBlobCache localCache)
        {
            GoogleRefitProvider = refitProvider ?? throw new ArgumentNullException(nameof(refitProvider));
            LocalCache = localCache ?? throw new ArgumentNullException(nameof(localCache));

            // Sets a token before the first request can be made.
            RefreshSessionToken();
        }

        protected string SessionToken { get; set; }

        protected GoogleRefitProviderService GoogleRefitProvider { get; }

        protected IBlobCache LocalCache { get; }

        protected virtual void RefreshSessionToken()
        {
            SessionToken = Guid.NewGuid().ToString();
        }

        public virtual async Task<List<GooglePlacePrediction>> GetGooglePlaceAsync(string input)
        {
            try
            {
                // The provider returns null on any exception, which ends in the empty list below.
                var response = await GoogleRefitProvider.GetGooglePlaceAsync(input, SessionToken);

                // Any status other than OK produces an empty list, so an error looks the same to
                // callers as no matches.
                if (response?.Status.Equals("OK", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    return response.Predictions;
                }
                if (response?.Status.Equals("ZERO_RESULTS", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    return new List<GooglePlacePrediction>();
                }
                else
                {
                    return new List<GooglePlacePrediction>();
                }
            }
            catch (Exception ex)
            {
                return new List<GooglePlacePrediction>();
            }
        }

        public virtual async Task<GooglePlaceDetails> GetPlaceDetailAsync(string placeId)
        {
            try
            {
                string key = $"GooglePlace-{placeId}";
                // GetOrFetchObject returns the cached details for this key or calls the fetch
                // function and stores what it returns.
                return await LocalCache.GetOrFetchObject(key, ()=> GetPlaceDetailFromGoogle(placeId));
            }
            catch(Exception ex)
            {
                // Any failure, including the error thrown by the fetch function, becomes null for
                // the caller.
                return null;
            }
        }

        protected virtual async Task<GooglePlaceDetails> GetPlaceDetailFromGoogle(string placeId)
        {
            try
            {
                var response = await GoogleRefitProvider.GetGooglePlaceDetailsAsync(placeId, SessionToken);

                // Reset the session token
                RefreshSessionToken();

                // The token is replaced before the status is checked, so a failed details request
                // still ends the session.
                if (response?.Status?.Equals("OK", StringComparison.InvariantCultureIgnoreCase) == true)
                {
                    return response.Result;
                }
                else
                {
                    // Throwing instead of returning null means GetOrFetchObject stores nothing,
                    // and the next lookup asks Google again.
                    throw new Exception("Error getting place details from google");
                }
            }
            catch(Exception ex)
            {
                throw;
            }
        }

    }
}

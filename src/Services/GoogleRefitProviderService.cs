/*
 * Sends Places autocomplete and details requests through the Refit interface, adding the API key
 * and session token to each. Any exception is swallowed and returned as null.
 */
using System;
using System.Threading.Tasks;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class GoogleRefitProviderService
    {
        IGoogleRefitService api;

        /// <summary>
        /// Initializes a new instance of the <see cref="GoogleRefitProviderService"/> class.
        /// </summary>
        /// <param name="api">Api.</param>
        public GoogleRefitProviderService(IGoogleRefitService api)
        {
            this.api = api;
        }

        public virtual async Task<GooglePlaceResponse> GetGooglePlaceAsync(string input, string sessionToken)
        {
            try
            {
                // The arguments follow the interface's parameter order, which differs from the
                // details call below: key, token, input here; place ID, key, token there.
                var response = await api.GetGooglePlaceAsync("<GOOGLE_API_KEY>", sessionToken, input);
                return response;
            }
            catch (Exception)
            {
                // Null signals every kind of failure; GooglePlaceService turns it into an empty
                // list or a failed lookup.
                return null;
            }
        }

        public virtual async Task<GooglePlaceDetailsResponse> GetGooglePlaceDetailsAsync(string placeId, string sessionToken)
        {
            try
            {
                var response = await api.GetGooglePlaceDetailsAsync(placeId, "<GOOGLE_API_KEY>", sessionToken);
                return response;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

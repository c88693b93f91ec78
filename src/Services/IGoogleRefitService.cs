/*
 * Refit contract for Google Places: autocomplete turns typed input into suggestions, and details
 * looks up one place by id. Both send the key and a session token; reusing one token across typing
 * and the details call groups them into one session.
 */
using Refit;
using LanvaNix.Services.Models;

namespace LanvaNix.Services;

public interface IGoogleRefitService
{
	[Get("/maps/api/place/autocomplete/json")]
	Task<GooglePlaceResponse> GetGooglePlaceAsync([AliasAs("key")] string key, [AliasAs("sessiontoken")] string sessionToken, [AliasAs("input")] string input);

	[Get("/maps/api/place/details/json")]
	Task<GooglePlaceDetailsResponse> GetGooglePlaceDetailsAsync([AliasAs("place_id")] string placeId, [AliasAs("key")] string key, [AliasAs("sessiontoken")] string sessionToken);
}

/*
 * Holds the base addresses of the platform's HTTP services and the client identity values for the
 * user service. The teams and persona interfaces declare relative paths and no host of their own.
 */
namespace LanvaNix.Services
{
    /// <summary>
    /// LanvaNix Evviria API Service Constants.
    /// </summary>
    public static class EvviriaApiConstants
    {
        public static readonly string BaseUrl = ServerRoot.For("https://api.team-platform.example", "api");
    }

    public static class VenueServicesApiConstants
    {
        public static readonly string BaseUrl = ServerRoot.For("https://venue-service.team-platform.example/", "venue-service");
    }

    public static class UsersApiConstants
    {
        public static readonly string BaseUrl = ServerRoot.For("https://user.team-platform.example", "user");
        /// <summary>
        /// Default value of the auth-client-id header on the activation, magic-link, user-status
        /// and account-creation calls in IOAuthUserRefitService.
        /// </summary>
        public const string ClientId = "YOUR_CLIENT_ID";
        public const string ClientSecret = "YOUR_CLIENT_SECRET";
    }

    /// <summary>
    /// LanvaNix Venue API Service Constants.
    /// </summary>
    public static class VenueApiConstants
    {
        public static readonly string BaseUrl = ServerRoot.For("https://venue-service.team-platform.example", "venue-service");
    }
}

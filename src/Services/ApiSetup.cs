/*
 * Builds one HttpClient per remote service and exposes Refit-generated API interfaces bound to
 * those clients. The constructor creates all six clients once, each over its own new
 * UserAgentHandler, and wraps that handler in OAuthMessageHandler for every client except
 * oAuthHttpClient. Base addresses come from ServerRoot.For, given a default URL and a short name.
 * One RefitSettings, built from shared System.Text.Json options, is passed to every proxy, and
 * each property calls RestService.For on every read.
 */
using System;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using Refit;
using LanvaNix.Services.Auth;
using LanvaNix.Services.Setup;

namespace LanvaNix.Services
{
    public class ApiSetup
    {
        private readonly HttpClient oAuthHttpClient, oAuthUserHttpClient, evviriaHttpClient, bossServiceHttpClient, venueHttpClient, googleHttpClient;
        private readonly RefitSettings refitSettings;

        public ApiSetup()
        {
            // The settings are built before any client so every proxy below uses the same
            // serializer configuration.
            refitSettings = GetRefitSettings(GetDefaultJsonSerializerOptions());

            // This is the only client without OAuthMessageHandler, even though it shares its base
            // address with oAuthUserHttpClient.
            oAuthHttpClient = new HttpClient(CreateMessageHandler())
            {
                BaseAddress = new Uri(ServerRoot.For("https://user.league-hub.example", "user")),
            };

            oAuthUserHttpClient = new HttpClient(new OAuthMessageHandler(CreateMessageHandler()))
            {
                BaseAddress = new Uri(ServerRoot.For("https://user.league-hub.example", "user")),
            };

            evviriaHttpClient = new HttpClient(new OAuthMessageHandler(CreateMessageHandler()))
            {
                BaseAddress = new Uri(ServerRoot.For("https://api.league-hub.example", "api")),
            };
            // Set as a default header, so every request from the four interfaces that share this
            // client sends the full list of media types.
            evviriaHttpClient.DefaultRequestHeaders.Add("Accept", "application/vnd.stat-ngin.v1,application/vnd.ngin-api.v1,application/vnd.ngin-api.v2,application/json");

            bossServiceHttpClient = new HttpClient(new OAuthMessageHandler(CreateMessageHandler()))
            {
                BaseAddress = new Uri(ServerRoot.For("https://boss-service.league-hub.example/", "boss-service")),
            };

            venueHttpClient = new HttpClient(new OAuthMessageHandler(CreateMessageHandler()))
            {
                BaseAddress = new Uri(ServerRoot.For("https://venue-service.league-hub.example/", "venue-service")),
            };

            googleHttpClient = new HttpClient(new OAuthMessageHandler(CreateMessageHandler()))
            {
                BaseAddress = new Uri(ServerRoot.For("https://maps.googleapis.com/", "google"))
            };
        }

        private static HttpMessageHandler CreateMessageHandler()
        {
            // A new handler is returned on each call, so no two clients share a handler instance.
            return new UserAgentHandler(null);
        }

        private RefitSettings GetRefitSettings(JsonSerializerOptions options)
        {
            return new RefitSettings
            {
                ContentSerializer = new SystemTextJsonContentSerializer(options)
            };
        }

        /// <summary>
        /// Reading ignores property name case, writing uses camelCase names and omits null values,
        /// and enums are read and written as camelCase strings, with integer values also allowed.
        /// </summary>
        private static JsonSerializerOptions GetDefaultJsonSerializerOptions() => new()
        {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            Converters =
            {
                new ObjectToInferredTypesConverter(),
                new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, true)
            },
        };

        /// <summary>
        /// Reading this property, or any below, builds a new proxy each time, but the proxies share
        /// the client and settings fixed in the constructor.
        /// </summary>
        public IOAuthRefitService OAuthRefitService => RestService.For<IOAuthRefitService>(oAuthHttpClient, refitSettings);

        public IOAuthUserRefitService OAuthUserRefitService => RestService.For<IOAuthUserRefitService>(oAuthUserHttpClient, refitSettings);

        /// <summary>
        /// The four interfaces starting here all use evviriaHttpClient, so they share its base
        /// address, Accept header and handler chain.
        /// </summary>
        public ISEUserPersonaRefitService SEUserPersonaRefitService => RestService.For<ISEUserPersonaRefitService>(evviriaHttpClient, refitSettings);

        public ISETeamsRefitService SETeamsRefitService => RestService.For<ISETeamsRefitService>(evviriaHttpClient, refitSettings);

        public ISERosterRefitService SERosterRefitService => RestService.For<ISERosterRefitService>(evviriaHttpClient, refitSettings);

        public ISECalendarRefitService SECalendarRefitService => RestService.For<ISECalendarRefitService>(evviriaHttpClient, refitSettings);

        public ISEBossRefitService SEBossRefitService => RestService.For<ISEBossRefitService>(bossServiceHttpClient, refitSettings);

        public ISELocationRefitService SELocationRefitService => RestService.For<ISELocationRefitService>(venueHttpClient, refitSettings);

        public IGoogleRefitService GoogleRefitService => RestService.For<IGoogleRefitService>(googleHttpClient, refitSettings);
    }
}

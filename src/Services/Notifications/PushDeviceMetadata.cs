/*
 * Shape of the per-device record stored in Firestore: lowercase JSON names for platform, app
 * version and push token, plus an id filled from the snapshot and kept out of the JSON.
 */
using System;
using System.Text.Json.Serialization;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Notifications
{
    public class PushDeviceMetadata
    {
        [JsonIgnore]
        [DataSnapshotID]
        public string Id { get; set; }

        [JsonPropertyName("platform")]
        public string Platform { get; set; }

        [JsonPropertyName("version")]
        public string Version { get; set; }

        [JsonPropertyName("token")]
        public string Token { get; set; }

        [JsonIgnore]
        [JsonPropertyName("lastLogin")]
        public DateTime LastLogin { get; set; }
    }
}

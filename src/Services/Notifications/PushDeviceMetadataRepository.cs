/*
 * Points a Firestore repository of PushDeviceMetadata at a collection keyed by user, then device:
 * user "u1" and device "d9" give "users/u1/d9". Both ids are required.
 */
using System;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Notifications
{
    public class PushDeviceMetadataRepository : FirestoreRepository<PushDeviceMetadata>
    {
        public string UserId { get; }
        public string DeviceId { get; }

        protected override string CollectionPath => $"users/{UserId}/{DeviceId}";

        public PushDeviceMetadataRepository(string userId, string deviceId)
        {
            UserId = userId ?? throw new ArgumentNullException(nameof(userId));
            DeviceId = deviceId ?? throw new ArgumentNullException(nameof(deviceId));
        }
    }
}

/*
 * Keeps this device's push registration in a per-user Firestore record, and clears the app badge
 * when initialization runs. The base class drives registration. This subclass supplies the write
 * through UpdatePushTokenAsync and the reset hook through DidRegisterToken. The repository is
 * built lazily once a signed-in user exists, and it is cached until the token is unregistered.
 */
using System;
using System.Threading.Tasks;
using Akavache;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using LanvaNix.Services.Auth.Models;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Firebase;

namespace LanvaNix.Services.Notifications
{
    public class FirebasePushTokenService : PushTokenService, IDisposable
    {
        protected readonly IFirebaseAuth firebaseAuth;
        protected readonly DeviceInfoService deviceInfoService;
        /// <summary>
        /// Read once at construction, so every repository this instance builds uses the same device
        /// id.
        /// </summary>
        protected readonly string deviceId;

        protected PushDeviceMetadataRepository metadataRepo;

        public FirebasePushTokenService(ISecureBlobCache secureCache, IFirebaseAuth firebaseAuth, AuthenticationService authService, DeviceInfoService deviceInfoService)
            : base(secureCache, authService)
        {
            this.firebaseAuth = firebaseAuth ?? throw new ArgumentNullException(nameof(firebaseAuth));
            this.deviceInfoService = deviceInfoService ?? throw new ArgumentNullException(nameof(deviceInfoService));
            this.deviceId = deviceInfoService.DeviceId;
        }

        public override void InitializeIfNeeded()
        {
            base.InitializeIfNeeded();

            // Clear badge on app launch
            MainThread.BeginInvokeOnMainThread(() => CommunityToolkit.Maui.ApplicationModel.Badge.Default.SetCount(0));
        }

        protected override async Task UpdatePushTokenAsync(bool register, PushNotificationToken token)
        {
            // With no signed-in user the repository is null and the update is skipped without
            // error.
            var deviceMetadataRepo = await GetDeviceMetadataRepo();
            if (deviceMetadataRepo is null)
            {
                return;
            }

            // Unregistering writes the record without its token instead of removing the record.
            string tokenValue = register ? token?.Token : null;
            // Yields lowercase platform names, for example "ios".
            string platformValue = DeviceInfo.Platform.ToString().ToLower();
            string versionValue = AppInfo.VersionString;
            var deviceMetadata = new PushDeviceMetadata
            {
                Token = tokenValue,
                Platform = platformValue,
                Version = versionValue,
                LastLogin = DateTime.UtcNow
            };

            // wait for firebase to authenticate before continuting to update the repo
            await firebaseAuth.WaitUntilAuthenticated();
            if (!register)
            {
                // A merge keeps the fields a write leaves out, and a null token is left out: the record is written anew.
                await deviceMetadataRepo.DeleteAsync("deviceMetaData");
            }
            await deviceMetadataRepo.UpdateAsync("deviceMetaData", deviceMetadata);
        }

        protected override void DidRegisterToken(bool register)
        {
            if (!register)
            {
                metadataRepo = null;
            }
        }

        /// <summary>
        /// Returns null while nobody is signed in. The first call with a user creates and caches
        /// the repository, and later calls reuse it until DidRegisterToken(false) clears the cache.
        /// </summary>
        protected async Task<PushDeviceMetadataRepository> GetDeviceMetadataRepo()
        {
            if (metadataRepo is null)
            {
                var user = await authService.GetAuthenticatedUserAsync();
                var userId = user?.Uuid;
                if (userId is not null)
                {
                    metadataRepo = new PushDeviceMetadataRepository(userId, deviceId);
                }
            }

            return metadataRepo;
        }
    }
}

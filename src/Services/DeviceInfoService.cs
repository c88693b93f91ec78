/*
 * Gives the device a random GUID identifier on first read and stores it in preferences, so later
 * reads return the same value.
 */
using System;
using Microsoft.Maui.Storage;

namespace LanvaNix.Services
{
    public class DeviceInfoService
    {
        private const string DeviceIdKey = "FirebaseUniqueDeviceId";

        public DeviceInfoService(IPreferences preferences)
        {
            Preferences = preferences ?? throw new ArgumentNullException(nameof(preferences));
        }

        protected IPreferences Preferences { get; }

        public string DeviceId {
            get
            {
                return GetDeviceId();
            }
        }

        protected string GetDeviceId()
        {
            string deviceId = Preferences.Get<string>(DeviceIdKey, null);
            // A missing value and an empty one are both replaced with a newly generated GUID.
            if (string.IsNullOrEmpty(deviceId))
            {
                deviceId = Guid.NewGuid().ToString();
                Preferences.Set(DeviceIdKey, deviceId);
            }

            return deviceId;
        }
    }
}

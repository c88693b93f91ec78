/*
 * Serves localized resources from AppResources by key through one shared instance. It raises
 * PropertyChanged when the culture changes, so bindings on its indexer re-read their values.
 */
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Services
{
    public sealed class LocalizationResourceManager : INotifyPropertyChanged
    {
        private static LocalizationResourceManager instance = null;

        private LocalizationResourceManager()
        {
            // Starts from the device's current culture on first access.
            AppResources.Culture = System.Globalization.CultureInfo.CurrentCulture;
        }

        public static LocalizationResourceManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LocalizationResourceManager();
                }
                return instance;
            }
        }

        public object this[string resourceKey]
        {
            get
            {
                // A missing key yields an empty byte array instead of null.
                return AppResources.ResourceManager.GetObject(resourceKey, AppResources.Culture) ?? Array.Empty<byte>();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void SetCulture(System.Globalization.CultureInfo culture)
        {
            AppResources.Culture = culture;
            // A null property name tells listeners that all properties, indexer included, changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}

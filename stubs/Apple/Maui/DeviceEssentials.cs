// Stands in for the iOS half of MAUI Essentials that the app touches (on plain net10.0 these throw): preferences
// (NSUserDefaults, kept in memory), the display (UIScreen), the device (UIDevice), the app (the main bundle) and the
// file system (the app's folders under a temporary folder). They are set through Essentials' internal setters.
using System.Collections.Concurrent;
using System.Reflection;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using UIKit;

namespace Microsoft.Maui.Platform
{
	public static class DeviceEssentials
	{
		static bool installed;

		internal static void Install()
		{
			if (installed)
			{
				return;
			}
			installed = true;
			Set(typeof(Preferences), "SetDefault", new UserDefaultsPreferences());
			Set(typeof(DeviceDisplay), "SetCurrent", new ScreenDeviceDisplay());
			Set(typeof(DeviceInfo), "SetCurrent", new UIDeviceInfo());
			Set(typeof(AppInfo), "SetCurrent", new BundleAppInfo());
			Set(typeof(FileSystem), "SetCurrent", new BundleFileSystem());
		}

		static void Set(Type essential, string setter, object implementation) =>
			essential.GetMethod(setter, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
				.Invoke(null, new[] { implementation });
	}

	sealed class UserDefaultsPreferences : IPreferences
	{
		readonly ConcurrentDictionary<string, ConcurrentDictionary<string, object>> suites = new();

		ConcurrentDictionary<string, object> Suite(string sharedName) => suites.GetOrAdd(sharedName ?? string.Empty, _ => new());

		public bool ContainsKey(string key, string sharedName = null) => Suite(sharedName).ContainsKey(key);

		public void Remove(string key, string sharedName = null) => Suite(sharedName).TryRemove(key, out _);

		public void Clear(string sharedName = null) => Suite(sharedName).Clear();

		public void Set<T>(string key, T value, string sharedName = null)
		{
			if (value == null)
			{
				Remove(key, sharedName);
			}
			else
			{
				Suite(sharedName)[key] = value;
			}
		}

		public T Get<T>(string key, T defaultValue, string sharedName = null) =>
			Suite(sharedName).TryGetValue(key, out var value) && value is T typed ? typed : defaultValue;
	}

	sealed class ScreenDeviceDisplay : IDeviceDisplay
	{
		public bool KeepScreenOn { get; set; }

		public DisplayInfo MainDisplayInfo
		{
			get
			{
				var screen = UIScreen.MainScreen;
				var scale = (double)screen.Scale;
				return new DisplayInfo((double)screen.Bounds.Width * scale, (double)screen.Bounds.Height * scale, scale,
					DisplayOrientation.Portrait, DisplayRotation.Rotation0, 60);
			}
		}

		public event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged
		{
			add { }
			remove { }
		}
	}

	sealed class UIDeviceInfo : IDeviceInfo
	{
		public string Model => UIDevice.CurrentDevice.Model;
		public string Manufacturer => "Apple";
		public string Name => UIDevice.CurrentDevice.Name;
		public string VersionString => UIDevice.CurrentDevice.SystemVersion;
		public Version Version => Version.Parse(VersionString);
		public DevicePlatform Platform => DevicePlatform.iOS;
		public DeviceIdiom Idiom => DeviceIdiom.Phone;
		public DeviceType DeviceType => DeviceType.Physical;
	}

	sealed class BundleAppInfo : IAppInfo
	{
		public string PackageName => NSBundle.MainBundle.BundleIdentifier;
		public string Name => NSBundle.MainBundle.BundleIdentifier;
		public string VersionString => Version.ToString();
		public Version Version => Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(1, 0);
		public string BuildString => Version.Build < 0 ? "0" : Version.Build.ToString();
		public void ShowSettingsUI()
		{
		}
		public AppTheme RequestedTheme => AppTheme.Light;
		public AppPackagingModel PackagingModel => AppPackagingModel.Packaged;
		public LayoutDirection RequestedLayoutDirection => LayoutDirection.LeftToRight;
	}

	// The app's sandbox: Library (app data) and Library/Caches under a temporary folder of this run; package files
	// are read from the bundle (the app's output folder).
	sealed class BundleFileSystem : IFileSystem
	{
		readonly string home = Path.Combine(Path.GetTempPath(), $"device-{Environment.ProcessId}");

		public string CacheDirectory => Directory.CreateDirectory(Path.Combine(home, "Library", "Caches")).FullName;

		public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(home, "Library")).FullName;

		public Task<Stream> OpenAppPackageFileAsync(string filename) =>
			Task.FromResult<Stream>(File.OpenRead(Path.Combine(NSBundle.MainBundle.ResourcePath, filename)));

		public Task<bool> AppPackageFileExistsAsync(string filename) =>
			Task.FromResult(File.Exists(Path.Combine(NSBundle.MainBundle.ResourcePath, filename)));
	}
}

// Stands in for the iOS half of MAUI Essentials that the app touches (on plain net10.0 these throw): preferences
// (NSUserDefaults, kept in memory), the display (UIScreen), the device (UIDevice), the app (the main bundle), the
// file system (the app's folders under a temporary folder), and what leaves the app: the share sheet, URLs opened,
// the dialer and mail (each written to the console), the clipboard (holds its text), the photo library and camera
// (the files DevicePicks queues, read from this machine) and permissions (granted, as once the user allowed access). They
// are set through Essentials' internal setters; permissions and reading a file, which have none, are patched.
using System.Collections.Concurrent;
using System.Reflection;
using Foundation;
using HarmonyLib;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Media;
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
			Set(typeof(Share), "SetDefault", new ShareSheet());
			Set(typeof(Launcher), "SetDefault", new UrlLauncher());
			Set(typeof(PhoneDialer), "SetDefault", new UrlLauncher());
			Set(typeof(Email), "SetDefault", new UrlLauncher());
			Set(typeof(Clipboard), "SetDefault", new Pasteboard());
			Set(typeof(MediaPicker), "SetDefault", new ImagePicker());
			var harmony = new Harmony("device.permissions");
			foreach (var name in new[] { nameof(Permissions.BasePermission.CheckStatusAsync), nameof(Permissions.BasePermission.RequestAsync) })
			{
				harmony.Patch(typeof(Permissions.BasePlatformPermission).GetMethod(name),
					prefix: new HarmonyMethod(typeof(DeviceEssentials).GetMethod(nameof(Allowed), BindingFlags.Static | BindingFlags.NonPublic)));
			}
			harmony.Patch(typeof(FileBase).GetMethod("PlatformOpenReadAsync", BindingFlags.Instance | BindingFlags.NonPublic),
				prefix: new HarmonyMethod(typeof(DeviceEssentials).GetMethod(nameof(OpenRead), BindingFlags.Static | BindingFlags.NonPublic)));
			harmony.Patch(typeof(FileBase).GetMethod("PlatformGetContentType", BindingFlags.Static | BindingFlags.NonPublic),
				prefix: new HarmonyMethod(typeof(DeviceEssentials).GetMethod(nameof(MimeType), BindingFlags.Static | BindingFlags.NonPublic)));
		}

		// A picked or saved file opens as the file on this machine.
		static bool OpenRead(FileBase __instance, ref Task<Stream> __result)
		{
			__result = Task.FromResult<Stream>(File.OpenRead(__instance.FullPath));
			return false;
		}

		// The MIME type that iOS gives a photo's or video's file extension (none for others).
		static bool MimeType(string extension, ref string __result)
		{
			__result = extension?.TrimStart('.').ToLowerInvariant() switch
			{
				"jpg" or "jpeg" => "image/jpeg",
				"png" or "gif" or "heic" => "image/" + extension.TrimStart('.').ToLowerInvariant(),
				"mp4" => "video/mp4",
				"mov" => "video/quicktime",
				_ => null,
			};
			return false;
		}

		// The device's own folder (the app's sandbox and the photo album) under a temporary folder of this run.
		public static string Home { get; } = Path.Combine(Path.GetTempPath(), $"device-{Environment.ProcessId}");

		static bool Allowed(ref Task<PermissionStatus> __result)
		{
			__result = Task.FromResult(PermissionStatus.Granted);
			return false;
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
		readonly string home = DeviceEssentials.Home;

		public string CacheDirectory => Directory.CreateDirectory(Path.Combine(home, "Library", "Caches")).FullName;

		public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(home, "Library")).FullName;

		public Task<Stream> OpenAppPackageFileAsync(string filename) =>
			Task.FromResult<Stream>(File.OpenRead(Path.Combine(NSBundle.MainBundle.ResourcePath, filename)));

		public Task<bool> AppPackageFileExistsAsync(string filename) =>
			Task.FromResult(File.Exists(Path.Combine(NSBundle.MainBundle.ResourcePath, filename)));
	}

	sealed class ShareSheet : IShare
	{
		public Task RequestAsync(ShareTextRequest request) =>
			Shared(request.Title, string.Join(" ", new[] { request.Text, request.Uri }.Where(part => !string.IsNullOrEmpty(part))));

		public Task RequestAsync(ShareFileRequest request) => Shared(request.Title, request.File?.FullPath);

		public Task RequestAsync(ShareMultipleFilesRequest request) =>
			Shared(request.Title, string.Join(" ", request.Files?.Select(file => file.FullPath) ?? Array.Empty<string>()));

		static Task Shared(string title, string what)
		{
			Console.WriteLine($"[share] {title}: {what}");
			return Task.CompletedTask;
		}
	}

	// UIApplication.OpenUrl and the system's composers: what leaves the app is written to the console.
	sealed class UrlLauncher : ILauncher, IPhoneDialer, IEmail
	{
		public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);

		public Task<bool> OpenAsync(Uri uri) => Opened(uri.OriginalString);

		public Task<bool> OpenAsync(OpenFileRequest request) => Opened(request.File?.FullPath);

		public Task<bool> TryOpenAsync(Uri uri) => Opened(uri.OriginalString);

		static Task<bool> Opened(string url)
		{
			Console.WriteLine($"[open] {url}");
			return Task.FromResult(true);
		}

		public bool IsSupported => true;

		public void Open(string number) => Console.WriteLine($"[dial] {number}");

		public bool IsComposeSupported => true;

		public Task ComposeAsync(EmailMessage message)
		{
			Console.WriteLine($"[mail] {string.Join(", ", message?.To ?? new List<string>())}: {message?.Subject}");
			return Task.CompletedTask;
		}
	}

	sealed class Pasteboard : IClipboard
	{
		string text;

		public bool HasText => !string.IsNullOrEmpty(text);

		public Task SetTextAsync(string value)
		{
			text = value;
			ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
			return Task.CompletedTask;
		}

		public Task<string> GetTextAsync() => Task.FromResult(text);

		public event EventHandler<EventArgs> ClipboardContentChanged;
	}

	// The photo library and the camera: each returns the file that the run queued in DevicePicks, or null (cancelled).
	sealed class ImagePicker : IMediaPicker
	{
		public bool IsCaptureSupported => true;

		static Task<FileResult> Next() => Task.FromResult(DevicePicks.NextFile() is string path ? new FileResult(path) : null);

		public Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => Next();

		public async Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options = null) =>
			await Next() is FileResult file ? new List<FileResult> { file } : new List<FileResult>();

		public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options = null) => Next();

		public Task<FileResult> PickVideoAsync(MediaPickerOptions options = null) => Next();

		public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options = null) => PickPhotosAsync(options);

		public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options = null) => Next();
	}
}

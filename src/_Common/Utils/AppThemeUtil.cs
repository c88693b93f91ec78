/*
 * Reads and stores the light or dark theme choice in Preferences under a fixed key; when nothing
 * is cached, it falls back to the current system theme.
 */
using System;
using Microsoft.Maui.ApplicationModel;

namespace LanvaNix._Common.Utils
{
	public static class AppThemeUtil
	{
		public static readonly string CacheLastAppThemeUsedKey = "CacheLastAppThemeUsedKey";

		public static AppTheme CurrentTheme => Application.Current.RequestedTheme;

		public static void SetTheme ()
		{
			// SetTheme always ends with Light. A cached Dark value is first overwritten in the
			// cache with Light.
			if (GetCachedAppTheme () == AppTheme.Dark)
				ToggleAppThemeTest (false);

			Application.Current.UserAppTheme = AppTheme.Light;
		}

		public static AppTheme GetCachedAppTheme ()
		{
			var cachedColorPickerPosition = Preferences.Default.Get (CacheLastAppThemeUsedKey, Application.Current.RequestedTheme.ToString (), null);
			// Enum.Parse throws if the stored string is not an AppTheme name.
			return (AppTheme)Enum.Parse (typeof (AppTheme), cachedColorPickerPosition);
		}

		public static void ToggleAppThemeTest (bool isDarkThemeSelected)
		{
			Application.Current.UserAppTheme = (isDarkThemeSelected) ? AppTheme.Dark : AppTheme.Light;
			Preferences.Default.Set (CacheLastAppThemeUsedKey, Application.Current.UserAppTheme.ToString ());
		}
	}
}

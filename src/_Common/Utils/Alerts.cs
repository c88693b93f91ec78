/*
 * Passes alerts, yes/no prompts and action sheets to the shared AlertsManager instance, filling
 * blank button labels with localized OK and Cancel text. DisplayAlert and DisplayErrorAlert
 * discard the returned task, so they return before the dialog closes and any failure inside it
 * goes unobserved. Exceptions are shown using the title and message produced by their extension
 * methods.
 */
using System;
using System.Threading.Tasks;
using LanvaNix.ExtensionMethods;
using LanvaNix.Library.Maui;
using LanvaNix.Resources.Strings;

namespace LanvaNix._Common.Utils
{
	public static class Alerts
	{
		public static void DisplayAlert (string title, string message = null)
		{
			_ = DisplayAlertAsync (title, message);
		}

		public static async Task DisplayAlertAsync (string title, string message = null)
		{
			await AlertsManager.Instance.DisplayAlertAsync(title,
												 message,
												 AppResources.OK);
		}

		public static async Task<bool> DisplayActionAlertAsync (string title,
																string message = null,
																string accept = null,
																string cancel = null)
		{
			message = !string.IsNullOrWhiteSpace (message) ? message : string.Empty;
			accept = !string.IsNullOrWhiteSpace (accept) ? accept : AppResources.OK;
			cancel = !string.IsNullOrWhiteSpace (cancel) ? cancel : AppResources.Cancel;

			bool selectedButton = await AlertsManager.Instance.DisplayActionAlertAsync(title,
																	message,
																	accept,
																	cancel);

			return selectedButton;
		}

		public static async Task<string> DisplayActionSheetAsync (string title,
																  string cancel = null,
																  string destruction = null,
																  params string[] buttons)
		{
			cancel = !string.IsNullOrWhiteSpace (cancel) ? cancel : AppResources.Cancel;
			// An empty params array is treated the same as null and replaced with a single OK
			// button.
			buttons = buttons?.Length > 0 ? buttons : new string[] { AppResources.OK };

			string selectedButton = await AlertsManager.Instance.DisplayActionSheetAsync(title,
																			 cancel,
																			 destruction,
																			 buttons);
			return selectedButton;
		}

		public static void DisplayErrorAlert (Exception exception)
		{
			var title = exception.GetErrorTitle ();
			var message = exception.GetErrorMessage ();

			DisplayAlert (title, message);
		}
	}
}

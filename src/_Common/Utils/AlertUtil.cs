/*
 * Shows alerts and action sheets through the current Shell, and every Shell call is made on the
 * main thread. The void methods start a background task and return at once, so callers get no
 * result and see no exceptions. The async methods await the dialog and return the user's choice.
 * Blank labels fall back to localized Cancel and OK text.
 */
using Microsoft.Maui.ApplicationModel;
using LanvaNix.Resources.Strings;

namespace LanvaNix._Common.Utils
{
	public static class AlertUtil
	{
		public static void DisplayErrorAlert (string message)
		{
			_ = Task.Run (() => BaseDisplayErrorAlertAsync(message));
		}

		static async Task BaseDisplayErrorAlertAsync (string message)
		{
			await MainThread.InvokeOnMainThreadAsync (() =>
			{
				Shell.Current.DisplayAlert (AppResources.Error,
											message,
											"OK");
			});
		}

		public static void DisplayTitleMessageAlert (string title, string message = null)
		{
			_ = Task.Run (() => DisplayTitleMessageAlertAsync (title, message));
		}

		public static async Task DisplayTitleMessageAlertAsync (string title, string message = null, string cancel = "OK")
		{
			try
			{
				await MainThread.InvokeOnMainThreadAsync (async () => await Shell.Current.DisplayAlert (title, message, cancel));

			}
			catch (Exception ex)
			{
				// If showing the titled alert fails, the exception message is shown as an error
				// alert instead. That fire-and-forget call does not rethrow.
				DisplayErrorAlert (ex.Message);
			}
		}

		public static async Task<bool> DisplayActionAlertAsync (string title,
																string message = null,
																string accept = null,
																string cancel = null)
		{
			cancel = !string.IsNullOrWhiteSpace (cancel) ? cancel : AppResources.Cancel;
			accept = !string.IsNullOrWhiteSpace (accept) ? accept : AppResources.OK;
			message = !string.IsNullOrWhiteSpace (message) ? message : string.Empty;
			var selectedButton = false;

			// The lambda stores the Shell result in the captured local, which is read only after
			// the main-thread call finishes; true means the accept button was tapped.
			await MainThread.InvokeOnMainThreadAsync (async () => selectedButton = await Shell.Current.DisplayAlert (title, message, accept, cancel));

			return selectedButton;
		}

		public static async Task<string> DisplayActionSheetAsync (string title = null,
																  string cancel = null,
																  string destruction = null,
																  string[] buttons = null)
		{
			cancel = !string.IsNullOrWhiteSpace (cancel) ? cancel : AppResources.Cancel;
			// Only a null array is replaced; an empty array passes through unchanged.
			buttons = buttons ?? new[] { AppResources.OK };
			var selectedButton = string.Empty;

			await MainThread.InvokeOnMainThreadAsync (async () => selectedButton = await Shell.Current.DisplayActionSheet (title,
																														   cancel,
																														   destruction,
																														   buttons));

			return selectedButton;
		}

		public static string DisplayActionSheet (string title = null,
												 string cancel = null,
												 string destruction = null,
												 string[] buttons = null)
		{
			var selectedButton = string.Empty;

			var task = Task.Run (async () =>
			{
				cancel = !string.IsNullOrWhiteSpace (cancel) ? cancel : AppResources.Cancel;
				buttons = buttons ?? new[] { AppResources.OK };

				await MainThread.InvokeOnMainThreadAsync (async () => selectedButton = await Shell.Current.DisplayActionSheet (title,
																															   cancel,
																															   destruction,
																															   buttons));
			});

			// Blocks for the result only when called off the main thread. On the main thread it
			// returns the empty string it started with without waiting, because blocking there
			// would stall the dialog it is waiting for.
			if (!MainThread.IsMainThread)
				task.GetAwaiter ().GetResult ();

			return selectedButton;
		}
	}
}

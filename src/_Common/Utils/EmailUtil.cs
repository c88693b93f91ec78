/*
 * Opens the platform email composer addressed to the given recipients. The work runs on a
 * background task that switches to the main thread, so SendEmail returns at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;

namespace LanvaNix._Common.Utils
{
	public static class EmailUtil
	{
		public static void SendEmail (List<string> recipients)
		{
			_ = Task.Run (() => SendEmailAsync (recipients));
		}

		static async Task SendEmailAsync (List<string> recipients)
		{
			try
			{
				var message = new EmailMessage
				{
					To = recipients,
				};

				await MainThread.InvokeOnMainThreadAsync (() => Microsoft.Maui.ApplicationModel.Communication.Email.ComposeAsync (message));
			}
			catch (FeatureNotSupportedException fbsEx)
			{
				Alerts.DisplayErrorAlert (fbsEx);
			}
			catch (Exception ex)
			{
				Alerts.DisplayErrorAlert (ex);
				// Some other exception occurred
			}
		}
	}
}

// Stands in for CommunityToolkit.Maui's Popup and its Page extensions (ShowPopup/ShowPopupAsync): a popup is shown over a page,
// which keeps it as its current popup, until CloseAsync closes it and completes the awaited result.
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Views
{
	public class Popup : ContentView
	{
		static readonly BindableProperty CurrentPopupProperty =
			BindableProperty.CreateAttached("CurrentPopup", typeof(Popup), typeof(Popup), null);

		TaskCompletionSource<object> result;
		Page page;

		public Task CloseAsync(object result = null, CancellationToken token = default)
		{
			token.ThrowIfCancellationRequested();
			if (page is null)
			{
				return Task.CompletedTask;
			}
			if (page.GetValue(CurrentPopupProperty) == this)
			{
				page.ClearValue(CurrentPopupProperty);
			}
			page = null;
			Parent = null;
			Console.WriteLine($"[popup] closed {GetType().Name}");
			var pending = this.result;
			this.result = null;
			pending?.TrySetResult(result);
			return Task.CompletedTask;
		}

		/// <summary>
		/// Nothing is displayed: showing only sets Parent and marks the popup on the page, whereas
		/// the toolkit displays it over the page.
		/// </summary>
		internal Task<object> Open(Page page)
		{
			ArgumentNullException.ThrowIfNull(page);
			if (this.page is not null)
			{
				throw new InvalidOperationException("The popup is already shown.");
			}
			this.page = page;
			result = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			Parent = page;
			page.SetValue(CurrentPopupProperty, this);
			Console.WriteLine($"[popup] shown {GetType().Name} on {page.GetType().Name}");
			return result.Task;
		}
	}

	public static class PopupExtensions
	{
		public static void ShowPopup(this Page page, Popup popup) => _ = popup.Open(page);

		public static Task<object> ShowPopupAsync(this Page page, Popup popup, CancellationToken token = default)
		{
			var shown = popup.Open(page);
			token.Register(() => popup.CloseAsync());
			return shown;
		}
	}
}

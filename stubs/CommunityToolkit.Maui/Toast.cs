// Stands in for CommunityToolkit.Maui's Toast (CommunityToolkit.Maui.Alerts / .Core): a toast reports its text on the console.
namespace CommunityToolkit.Maui.Core
{
	public enum ToastDuration
	{
		Short,
		Long
	}

	public interface IToast
	{
		Task Show(CancellationToken token = default);
	}
}

namespace CommunityToolkit.Maui.Alerts
{
	using CommunityToolkit.Maui.Core;

	public class Toast : IToast
	{
		public string Text { get; init; }

		public ToastDuration Duration { get; init; }

		public double TextSize { get; init; }

		public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14)
		{
			return new Toast { Text = message, Duration = duration, TextSize = textSize };
		}

		public Task Show(CancellationToken token = default)
		{
			token.ThrowIfCancellationRequested();
			// Writes only the text to the console; the toolkit shows an on-screen toast.
			Console.WriteLine($"[toast] {Text}");
			return Task.CompletedTask;
		}
	}
}

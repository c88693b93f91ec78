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
		string text;
		ToastDuration duration;
		double textSize;

		public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14)
		{
			return new Toast { text = message, duration = duration, textSize = textSize };
		}

		public Task Show(CancellationToken token = default)
		{
			token.ThrowIfCancellationRequested();
			Console.WriteLine($"[toast] {text}");
			return Task.CompletedTask;
		}
	}
}

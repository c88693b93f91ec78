// Stands in for the iOS half of MAUI's alerts, action sheets and prompts (UIAlertController on a device): the window's
// services answer MAUI's alert subscription, and each request is answered from AlertAnswers, the user's queued answers
// (a button's text, or a prompt's text). With no answer queued the request is cancelled.
using System.Collections.Concurrent;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;

namespace Microsoft.Maui.Platform
{
	public static class AlertAnswers
	{
		static readonly ConcurrentQueue<string> answers = new();
		static readonly ConcurrentQueue<string> shown = new();

		// Queues the user's answer to the next alert, action sheet or prompt (null cancels it).
		public static void Enqueue(string answer) => answers.Enqueue(answer);

		// What was shown so far, one line each: "title: message".
		public static IReadOnlyList<string> Shown => shown.ToArray();

		public static void Clear()
		{
			answers.Clear();
			shown.Clear();
		}

		internal static string Answer(string title, string message)
		{
			shown.Enqueue($"{title}: {message}");
			return answers.TryDequeue(out var answer) ? answer : null;
		}
	}

	public class AlertManagerSubscription : DispatchProxy
	{
		internal static readonly Type SubscriptionType =
			typeof(Window).Assembly.GetType("Microsoft.Maui.Controls.Platform.IAlertManagerSubscription", true);

		internal static object Create() => Create(SubscriptionType, typeof(AlertManagerSubscription));

		protected override object Invoke(MethodInfo targetMethod, object[] args)
		{
			switch (args?.Length > 1 ? args[1] : null)
			{
				case AlertArguments alert:
					var button = AlertAnswers.Answer(alert.Title, alert.Message);
					alert.SetResult(button != null && button == alert.Accept);
					break;
				case ActionSheetArguments sheet:
					sheet.SetResult(AlertAnswers.Answer(sheet.Title, string.Join(", ", sheet.Buttons ?? Array.Empty<string>())) ?? sheet.Cancel);
					break;
				case PromptArguments prompt:
					prompt.SetResult(AlertAnswers.Answer(prompt.Title, prompt.Message));
					break;
			}
			return null;
		}
	}

	// A window's services: the app's window scope, answering MAUI's alert subscription.
	sealed class WindowServices : IServiceProvider, IKeyedServiceProvider
	{
		readonly IServiceProvider scope;
		readonly object alertSubscription = AlertManagerSubscription.Create();

		public WindowServices(IServiceProvider scope) => this.scope = scope;

		public object GetService(Type serviceType) =>
			serviceType == AlertManagerSubscription.SubscriptionType ? alertSubscription : scope.GetService(serviceType);

		public object GetKeyedService(Type serviceType, object serviceKey) => ((IKeyedServiceProvider)scope).GetKeyedService(serviceType, serviceKey);

		public object GetRequiredKeyedService(Type serviceType, object serviceKey) => ((IKeyedServiceProvider)scope).GetRequiredKeyedService(serviceType, serviceKey);
	}
}

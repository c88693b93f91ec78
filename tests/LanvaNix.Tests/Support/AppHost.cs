/*
 * Starts the app the way Program.Main does (the stand-in UIApplication.Main with the app's AppDelegate) on its own
 * thread, against the in-process stand-in backend (LANVANIX_SERVER), and lets a test act as the user: navigate,
 * reach the page shown and its view model, queue answers to alerts, and wait for the UI thread.
 */
using System.Reflection;
using System.Reactive.Linq;
using Akavache;
using Foundation;
using LanvaNix.Services.Authentication;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;

// The app is one per process (its delegate, Shell.Current, the caches): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanvaNix.Tests.Support;

public sealed class AppHost : IDisposable
{
	static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(20);

	readonly Thread mainThread;
	readonly MauiUIApplicationDelegate previousDelegate = MauiUIApplicationDelegate.Current;
	readonly IPlatformApplication previousApplication = IPlatformApplication.Current;
	readonly Application previousControlsApplication = Application.Current;
	Exception mainError;

	AppHost(string server)
	{
		Environment.SetEnvironmentVariable("LANVANIX_SERVER", server);
		AlertAnswers.Clear();
		var started = new ManualResetEventSlim();
		mainThread = new Thread(() =>
		{
			try
			{
				// The app's entry point: Program.Main.
				typeof(LanvaNix.Services.Locator).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
			}
			catch (Exception e)
			{
				mainError = e is TargetInvocationException { InnerException: not null } t ? t.InnerException : e;
			}
		}) { IsBackground = true, Name = "main" };
		mainThread.Start();
	}

	// Starts the app and waits until its Shell shows a page.
	public static async Task<AppHost> StartAsync(string server)
	{
		var host = new AppHost(server);
		await host.WaitUntilAsync(() => MauiUIApplicationDelegate.Current != host.previousDelegate
			&& MauiUIApplicationDelegate.Current?.Application is Application { Windows.Count: > 0 }, "the app to create its window");
		await host.WaitUntilAsync(async () => await host.CurrentPageAsync() != null, "the app to show its Shell");
		return host;
	}

	// A device on which the app holds no session (nobody signed in before).
	public static void ForgetSession()
	{
		foreach (var key in new[] { AuthenticationService.TokenCacheKey, AuthenticationService.UserCacheKey, AuthenticationService.PermissionCacheKey })
		{
			BlobCache.Secure.Invalidate(key).Wait();
		}
	}

	public IServiceProvider Services => MauiUIApplicationDelegate.Current.Services;

	public T Get<T>() => (T)Services.GetService(typeof(T));

	// Runs on the UI thread (the main run loop).
	public Task<T> OnUiAsync<T>(Func<T> func) => MainThread.InvokeOnMainThreadAsync(func);

	public Task OnUiAsync(Action action) => MainThread.InvokeOnMainThreadAsync(action);

	public Task OnUiAsync(Func<Task> func) => MainThread.InvokeOnMainThreadAsync(func);

	public Task<string> LocationAsync() => OnUiAsync(() => Shell.Current?.CurrentState?.Location?.OriginalString);

	public Task<Page> CurrentPageAsync() => OnUiAsync(() => Shell.Current?.CurrentPage);

	// The view model of the page shown, once that page is a TPage.
	public async Task<TViewModel> ViewModelAsync<TPage, TViewModel>() where TPage : Page
	{
		var page = await WaitForPageAsync<TPage>();
		return await OnUiAsync(() => (TViewModel)page.BindingContext);
	}

	public Task GoToAsync(string route, IDictionary<string, object> parameters = null) =>
		OnUiAsync(() => parameters == null ? Shell.Current.GoToAsync(route) : Shell.Current.GoToAsync(route, parameters));

	// The user's answer to the next alert, action sheet or prompt (a button's text, or the text typed).
	public void Answer(string answer) => AlertAnswers.Enqueue(answer);

	public IReadOnlyList<string> AlertsShown => AlertAnswers.Shown;

	public async Task<TPage> WaitForPageAsync<TPage>(TimeSpan? timeout = null) where TPage : Page
	{
		TPage page = null;
		await WaitUntilAsync(async () => (page = await CurrentPageAsync() as TPage) != null, $"the page {typeof(TPage).Name}", timeout);
		return page;
	}

	public Task WaitForLocationAsync(string location, TimeSpan? timeout = null) =>
		WaitUntilAsync(async () => await LocationAsync() == location, $"the location {location}", timeout);

	// Waits until the UI thread has run everything queued so far, a few times over (work queued by that work too).
	public async Task IdleAsync()
	{
		for (var i = 0; i < 5; i++)
		{
			await OnUiAsync(() => { });
			await Task.Delay(20);
		}
	}

	// What the app writes to the console while the action runs (the device stand-in's share sheet, launcher, mail, toasts),
	// waiting after it, when until is given, for a line that holds until.
	public static async Task<string> ConsoleOfAsync(Func<Task> action, string until = null)
	{
		var previous = Console.Out;
		var written = new StringWriter();
		Console.SetOut(TextWriter.Synchronized(written));
		try
		{
			await action();
			for (var end = DateTime.UtcNow + DefaultTimeout; until != null && !written.ToString().Contains(until) && DateTime.UtcNow < end;)
			{
				await Task.Delay(50);
			}
		}
		finally
		{
			Console.SetOut(previous);
		}
		return written.ToString();
	}

	public Task WaitUntilAsync(Func<bool> condition, string what, TimeSpan? timeout = null) =>
		WaitUntilAsync(() => Task.FromResult(condition()), what, timeout);

	public async Task WaitUntilAsync(Func<Task<bool>> condition, string what, TimeSpan? timeout = null)
	{
		var end = DateTime.UtcNow + (timeout ?? DefaultTimeout);
		while (true)
		{
			if (mainError != null)
			{
				throw new InvalidOperationException("The app stopped", mainError);
			}
			if (NSRunLoop.Main != null && !NSRunLoop.Main.IsStopped && await MetAsync(condition, end))
			{
				return;
			}
			if (DateTime.UtcNow > end)
			{
				throw new TimeoutException($"Timed out waiting for {what}; the app is at {await SafeLocationAsync()}");
			}
			await Task.Delay(50);
		}
	}

	// A list the app is changing on its own thread while the test reads it is read again at the next poll.
	static async Task<bool> MetAsync(Func<Task<bool>> condition, DateTime end)
	{
		try
		{
			return await condition();
		}
		catch (InvalidOperationException) when (DateTime.UtcNow < end)
		{
			return false;
		}
	}

	async Task<string> SafeLocationAsync()
	{
		try
		{
			return await LocationAsync().WaitAsync(TimeSpan.FromSeconds(2));
		}
		catch (Exception e)
		{
			return e.GetType().Name;
		}
	}

	// Stops the app's run loop (as the user leaving it) and gives the process back the delegate it had before; the app's
	// message recipients go with it (a next app in this process would otherwise reach its view models), and so does
	// the spinner count of a load it left running (which would hold back the next app's navigations).
	public void Dispose()
	{
		NSRunLoop.Main?.Stop();
		mainThread.Join(TimeSpan.FromSeconds(10));
		CommunityToolkit.Mvvm.Messaging.WeakReferenceMessenger.Default.Reset();
		for (var shown = LanvaNix.Library.Maui.ProgressIndicator.Instance.Counter; shown > 0; shown--)
		{
			LanvaNix.Library.Maui.ProgressIndicator.Instance.HideProgress();
		}
		// An alert or navigation pass of the left app that waits for its stopped UI thread would hold the next app's.
		typeof(LanvaNix.Library.Maui.AlertsManager).GetField("processLock", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(LanvaNix.Library.Maui.AlertsManager.Instance, new SemaphoreSlim(1, 1));
		typeof(LanvaNix.Library.Maui.NavigationManager).GetField("processLock", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(LanvaNix.Library.Maui.NavigationManager.Instance, new SemaphoreSlim(1, 1));
		typeof(MauiUIApplicationDelegate).GetProperty(nameof(MauiUIApplicationDelegate.Current)).SetValue(null, previousDelegate);
		IPlatformApplication.Current = previousApplication;
		// The next app's launch would otherwise navigate the left app's Shell, whose UI thread has stopped.
		Application.Current = previousControlsApplication;
	}
}

// Stands in for the iOS half of MAUI's dispatching: the dispatcher of the main thread (work goes to the main run loop),
// its timers, and the provider MAUI asks for it (DispatcherProvider.SetCurrent); MainThread is pointed at the same loop.
using System.Reflection;
using Foundation;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Dispatching;

namespace Microsoft.Maui.Platform
{
	public sealed class MainThreadDispatcher : IDispatcher
	{
		readonly NSRunLoop loop;

		public MainThreadDispatcher(NSRunLoop loop) => this.loop = loop;

		public bool IsDispatchRequired => !loop.IsRunLoopThread;

		public bool Dispatch(Action action)
		{
			loop.Perform(action);
			return !loop.IsStopped;
		}

		public bool DispatchDelayed(TimeSpan delay, Action action)
		{
			Task.Delay(delay).ContinueWith(_ => loop.Perform(action));
			return !loop.IsStopped;
		}

		public IDispatcherTimer CreateTimer() => new MainThreadDispatcherTimer(loop);

		// Makes this loop's dispatcher the one MAUI and MainThread use, for every thread.
		internal static void Install(NSRunLoop loop)
		{
			var dispatcher = new MainThreadDispatcher(loop);
			DispatcherProvider.SetCurrent(new MainThreadDispatcherProvider(dispatcher));
			typeof(MainThread).GetMethod("SetCustomImplementation", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Invoke(null, new object[] { (Func<bool>)(() => loop.IsRunLoopThread), (Action<Action>)loop.Perform });
		}
	}

	public sealed class MainThreadDispatcherProvider : IDispatcherProvider
	{
		readonly IDispatcher dispatcher;

		public MainThreadDispatcherProvider(IDispatcher dispatcher) => this.dispatcher = dispatcher;

		public IDispatcher GetForCurrentThread() => dispatcher;
	}

	public sealed class MainThreadDispatcherTimer : IDispatcherTimer
	{
		readonly NSRunLoop loop;
		Timer timer;

		public MainThreadDispatcherTimer(NSRunLoop loop) => this.loop = loop;

		public TimeSpan Interval { get; set; }
		public bool IsRepeating { get; set; } = true;
		public bool IsRunning { get; private set; }
		public event EventHandler Tick;

		public void Start()
		{
			if (IsRunning)
			{
				return;
			}
			IsRunning = true;
			timer = new Timer(_ => loop.Perform(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
		}

		public void Stop()
		{
			IsRunning = false;
			timer?.Dispose();
			timer = null;
		}

		void OnTick()
		{
			if (!IsRunning)
			{
				return;
			}
			if (!IsRepeating)
			{
				Stop();
			}
			Tick?.Invoke(this, EventArgs.Empty);
		}
	}
}

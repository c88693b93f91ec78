// Stands in for Foundation's NSRunLoop: the main thread's run loop. Work queued to it runs, one piece at a time, on the
// thread that runs it, until it is stopped; awaits on that thread come back to it (its SynchronizationContext).
using System.Collections.Concurrent;

namespace Foundation
{
	public class NSRunLoop : NSObject
	{
		readonly BlockingCollection<Action> queue = new();
		readonly CancellationTokenSource stopped = new();
		readonly RunLoopSynchronizationContext context;

		NSRunLoop()
		{
			ThreadId = Environment.CurrentManagedThreadId;
			context = new RunLoopSynchronizationContext(this);
		}

		// The main run loop: made by the start (UIApplication.Main) on the thread that will run it.
		public static NSRunLoop Main { get; private set; }

		internal static NSRunLoop CreateMain()
		{
			Main = new NSRunLoop();
			SynchronizationContext.SetSynchronizationContext(Main.context);
			return Main;
		}

		internal int ThreadId { get; }

		public bool IsRunLoopThread => Environment.CurrentManagedThreadId == ThreadId;

		public bool IsStopped => stopped.IsCancellationRequested;

		// Queues work for the loop's thread.
		public void Perform(Action action)
		{
			if (!IsStopped)
			{
				queue.Add(action);
			}
		}

		// Runs queued work until Stop; an error in one piece is written out and the loop goes on, as the app would crash
		// on a device only for unhandled errors of its own, which are reported here instead.
		public void Run()
		{
			try
			{
				foreach (var action in queue.GetConsumingEnumerable(stopped.Token))
				{
					try
					{
						action();
					}
					catch (Exception e)
					{
						Console.Error.WriteLine($"Unhandled exception on the main thread: {e}");
					}
				}
			}
			catch (OperationCanceledException)
			{
			}
		}

		public void Stop() => stopped.Cancel();

		sealed class RunLoopSynchronizationContext : SynchronizationContext
		{
			readonly NSRunLoop loop;

			public RunLoopSynchronizationContext(NSRunLoop loop) => this.loop = loop;

			public override void Post(SendOrPostCallback d, object state) => loop.Perform(() => d(state));

			public override void Send(SendOrPostCallback d, object state)
			{
				if (loop.IsRunLoopThread)
				{
					d(state);
					return;
				}
				using var done = new ManualResetEventSlim();
				Exception error = null;
				loop.Perform(() =>
				{
					try
					{
						d(state);
					}
					catch (Exception e)
					{
						error = e;
					}
					finally
					{
						done.Set();
					}
				});
				done.Wait();
				if (error != null)
				{
					throw error;
				}
			}

			public override SynchronizationContext CreateCopy() => this;
		}
	}
}

/*
 * Runs Shell navigations one at a time in request order, using the same pattern as the alert
 * queue. GoToAsync enqueues a delegate under navigationLock and drains immediately only when
 * ProgressIndicator.Instance.Counter is zero. ProcessNavigationQueueAsync, serialized by a
 * semaphore, snapshots and clears the queue, then awaits each navigation on the main thread before
 * starting the next.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanvaNix.Library.Maui;

/// <summary>
/// Manages navigation queue for the application.
/// Ensures only ONE navigation is executed at the given time, queueing all navigation requests and executing them in FIFO order.
/// REach navigation request is executed after the current one is dismissed.
/// </summary>
public sealed class NavigationManager
{
    private static readonly Lazy<NavigationManager> lazy = new(() => new NavigationManager());
    public static NavigationManager Instance
    {
        get
        {
            return lazy.Value;
        }
    }

    private readonly Queue<Func<Task>> navigationQueue = new();
    private readonly object navigationLock = new();
    private readonly SemaphoreSlim processLock = new(1, 1);

    private NavigationManager()
    {
    }

    public bool HasAwaitingTasks
    {
        get
        {
            int alertQueueCount;
            lock (this.navigationLock)
            {
                alertQueueCount = this.navigationQueue.Count;
            }
            return alertQueueCount > 0;
        }
    }

    public async Task GoToAsync(string route, Dictionary<string, object> parameters = null)
    {
        var navigationTask = async () =>
        {
            // Null or empty parameters use the overload without a parameter dictionary; both calls
            // navigate with animation.
            await MainThread.InvokeOnMainThreadAsync(() =>
                parameters == null || parameters.Count <= 0
                ? Shell.Current.GoToAsync(route, true)
                : Shell.Current.GoToAsync(route, true, parameters: parameters));
        };
        lock (this.navigationLock)
        {
            this.navigationQueue.Enqueue(navigationTask);
        }
        if (ProgressIndicator.Instance.Counter == 0)
        {
            await ProcessNavigationQueueAsync();
        }
    }
    public void GoTo(string route, Dictionary<string, object> parameters = null)
    {
        // The task is not awaited, so ordering still comes from the queue, but the caller gets no
        // completion signal.
        GoToAsync(route, parameters);
    }

    public async Task ProcessNavigationQueueAsync()
    {
        await this.processLock.WaitAsync();
        try
        {
            // Copy requests and clear
            Queue<Func<Task>> localQueue;
            lock (this.navigationLock)
            {
                localQueue = new Queue<Func<Task>>(this.navigationQueue);
                this.navigationQueue.Clear();
            }
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                while (localQueue.Count > 0)
                {
                    var navigation = localQueue.Dequeue();
                    // There is no per-item catch here. If a navigation throws, the loop stops and
                    // the rest of this snapshot is not run, since it was already cleared from the
                    // queue. The semaphore is still released in finally, and the exception reaches
                    // the caller of ProcessNavigationQueueAsync.
                    await navigation();
                }
            });
        }
        finally
        {
            this.processLock.Release();
        }
    }
}

/*
 * Serializes alert dialogs so they appear one at a time, in request order. Each public display
 * method wraps its dialog in a Func<Task> and enqueues it under alertLock. When
 * ProgressIndicator.Instance.Counter is zero, the method drains the queue through
 * ProcessAlertQueueAsync; otherwise the request waits for a later drain. Draining is guarded by a
 * semaphore, takes a snapshot of the queue, and awaits each dialog on the main thread until it is
 * dismissed before starting the next. The variants that return a result hand the answer back
 * through a TaskCompletionSource that the queued delegate completes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace LanvaNix.Library.Maui;

/// <summary>
/// Manages alert queue for the application.
/// Ensures only ONE alert is display at the given time, queueing all alert requests and displaying them in FIFO order.
/// REach alert is displayed after the previous one is dismissed.
/// </summary>
public sealed class AlertsManager
{
    /// <summary>
    /// Lazy&lt;T&gt; built from a factory defaults to thread-safe creation, so concurrent first
    /// reads of Instance share one manager.
    /// </summary>
    private static readonly Lazy<AlertsManager> lazy = new(() => new AlertsManager());
    public static AlertsManager Instance
    {
        get
        {
            return lazy.Value;
        }
    }

    private readonly Queue<Func<Task>> alertQueue = new();
    private readonly object alertLock = new();
    /// <summary>
    /// Allows only one drain at a time; a second caller waits here and then drains whatever was
    /// enqueued in the meantime, which may be nothing.
    /// </summary>
    private readonly SemaphoreSlim processLock = new(1, 1);

    private AlertsManager()
    {
    }

    public bool HasAwaitingTasks
    {
        get
        {
            int alertQueueCount;
            lock (this.alertLock)
            {
                alertQueueCount = this.alertQueue.Count;
            }
            return alertQueueCount > 0;
        }
    }

    // display notification alert
    public async Task DisplayAlertAsync(string title, string message, string cancel)
    {
        var alertTask = async () =>
        {
            // The Func<Task> overload awaits DisplayAlert, so the queued delegate finishes only
            // after the user dismisses the dialog, which holds back the next one.
            await MainThread.InvokeOnMainThreadAsync(() => Shell.Current.CurrentPage.DisplayAlert(title, message, cancel));
        };
        lock (this.alertLock)
        {
            this.alertQueue.Enqueue(alertTask);
        }
        // With a nonzero counter the alert stays queued and this method returns without showing
        // it; the alert appears when a later ProcessAlertQueueAsync call runs.
        if (ProgressIndicator.Instance.Counter == 0)
        {
            await ProcessAlertQueueAsync();
        }
    }
    public void DisplayAlert(string title, string message, string cancel) => DisplayAlertAsync(title, message, cancel);

    // action based confirmation alert
    public async Task<bool> DisplayActionAlertAsync(string title, string message, string accept, string cancel)
    {
        // Completes with the button choice once the queued dialog closes; because the caller
        // awaits it below, with a nonzero ProgressIndicator counter this method does not return
        // until a later drain shows the dialog.
        TaskCompletionSource<bool> alertTaskSource = new TaskCompletionSource<bool>();
        var alertTask = async () =>
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    bool resultBool = await Shell.Current.CurrentPage.DisplayAlert(title, message, accept, cancel);
                    alertTaskSource?.TrySetResult(resultBool);
                }
                catch (Exception ex)
                {
                    // Failures go into the completion source, so the awaiting caller sees the
                    // exception rather than the drain loop, which would swallow it.
                    alertTaskSource?.TrySetException(ex);
                }
            });
        };
        lock (this.alertLock)
        {
            this.alertQueue.Enqueue(alertTask);
        }
        if (ProgressIndicator.Instance.Counter == 0)
        {
            await ProcessAlertQueueAsync();
        }
        var result = await alertTaskSource.Task;
        return result;
    }

    // display action sheet
    public async Task<string> DisplayActionSheetAsync(string title, string cancel, string destruction, params string[] buttons)
    {
        TaskCompletionSource<string> alertTaskSource = new TaskCompletionSource<string>();
        var alertTask = async () =>
        {
            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                try
                {
                    string resultString = await Shell.Current.CurrentPage.DisplayActionSheet(title, cancel, destruction, buttons);
                    alertTaskSource?.TrySetResult(resultString);
                }
                catch (Exception ex)
                {
                    alertTaskSource?.TrySetException(ex);
                }
            });
        };
        lock (this.alertLock)
        {
            this.alertQueue.Enqueue(alertTask);
        }
        if (ProgressIndicator.Instance.Counter == 0)
        {
            await ProcessAlertQueueAsync();
        }
        var result = await alertTaskSource.Task;
        return result;
    }

    public async Task ProcessAlertQueueAsync()
    {
        await this.processLock.WaitAsync();
        try
        {
            // Copy requests and clear
            Queue<Func<Task>> localQueue;
            lock (this.alertLock)
            {
                // Snapshot and clear happen under the lock, so enqueuers are never blocked for as
                // long as a dialog stays open; requests that arrive during the drain wait for the
                // next call.
                localQueue = new Queue<Func<Task>>(this.alertQueue);
                this.alertQueue.Clear();
            }
            await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    // List display alert requests in order.
                    while (localQueue.Count > 0)
                    {
                        var alert = localQueue.Dequeue();
                        try
                        {
                            // An exception from one delegate is swallowed so the rest of the
                            // snapshot still runs.
                            await alert();
                        }
                        catch (Exception)
                        {
                        }
                    }
                });
        }
        finally
        {
            this.processLock.Release();
        }
    }
}

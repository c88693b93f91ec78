using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using static LanvaNix.ExtensionMethods.ExceptionExtensions;

namespace LanvaNix.Library.Maui;

/// <summary>
/// Singleton class that allows executing tasks asynchronously or synchronously.
///
/// The idea is to fire a synchronous or asynchronous task as soon after the
/// moment it is known that a certain action or asynchronous operation is needed,
/// so that we don't need to wait for the full API response or redundantly fetch
/// the same data again.
/// </summary>
public sealed class TaskManager {
    static readonly Lazy<TaskManager> lazy = new(() => new TaskManager());
    readonly Queue<Func<Task>> taskQueue = new();
    readonly object taskLock = new();

    TaskManager() { }

    public static TaskManager Instance => lazy.Value;

    /// <returns>
    /// A value indicating whether any tasks are still being awaited
    /// in the queue to be executed.
    /// </returns>
    public bool HasAwaitingTasks {
        get {
            lock (taskLock) {
                return taskQueue.Count > 0;
            }
        }
    }

    /// <summary>
    /// Asynchronously executes a task wrapped in a synchronous action. If there is no
    /// progress indicator in use, the task will be immediately processed
    /// and removed from the queue.
    /// If there is a progress indicator in use, the task will be processed
    /// when the progress indicator is hidden. In that case you need to wrap
    /// it in a <see cref="ProgressIndicator.ShowProgress">progress indicator</see> or
    /// use the PageManager to show the progress indicator.
    /// </summary>
    /// <param name="action">The action to execute.</param>
    public async Task ExecuteActionAsync(Action action) {
        Func<Task> wrappedAction = () => {
            action?.Invoke();
            return Task.CompletedTask;
        };
        lock (taskLock) {
            taskQueue.Enqueue(wrappedAction);
        }

        if ( ProgressIndicator.Instance.Counter == 0 ) {
            // No spinner blocking the UI in use. Run the task immediately.
            await ProcessTaskQueueAsync();
        }
    }

    /// <inheritdoc cref="ExecuteActionAsync"/>
    /// <remarks>
    /// This is a wrapper for <see cref="ExecuteActionAsync"/> that is type-safe during compile-time
    /// in case someone accidentally uses $async instead of non-async method.
    /// </remarks>
    public void ExecuteAction(Action action) {
        ExecuteActionAsync(action);
    }
    
    /// <summary>
    /// Asynchronously executes a task. If there is no progress indicator in use,
    /// the task will be immediately processed and removed from the queue.
    /// If there is a progress indicator in use, the task will be processed
    /// when the progress indicator is hidden. In that case you need to wrap
    /// it in a <see cref="ProgressIndicator.ShowProgress">progress indicator</see> or
    /// use the PageManager to show the progress indicator.
    /// </summary>
    /// <param name="taskFunc">The task to execute, wrapped in a function.</param>
    public async Task ExecuteTaskAsync(Func<Task> taskFunc) {
        lock (taskLock) {
            taskQueue.Enqueue(taskFunc);
        }

        if ( ProgressIndicator.Instance.Counter == 0 ) {
            // No spinner blocking the UI in use. Run the task immediately.
            await ProcessTaskQueueAsync();
        }
    }
    
    /// <inheritdoc cref="ExecuteTaskAsync"/>
    /// <remarks>
    /// This is a wrapper for <see cref="ExecuteTaskAsync"/> that is type-safe during compile-time
    /// in case someone accidentally uses $async instead of non-async method.
    /// </remarks>
    public void ExecuteTask(Func<Task> taskFunc) {
        ExecuteTaskAsync(taskFunc);
    }

    public async Task ProcessTaskQueueAsync() {
        Queue<Func<Task>> localQueue;
        lock (taskLock) {
            localQueue = new Queue<Func<Task>>(taskQueue);
            taskQueue.Clear();
        }

        while (localQueue.Count > 0) {
            Func<Task> func = localQueue.Dequeue();
            try {
                await func();
            } catch (Exception e) {
                e.ReportNonFatalException(nameof(ProcessTaskQueueAsync));
            }
        }
    }
}

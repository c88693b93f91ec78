using System;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Components;
using LanvaNix.Library.Utilities;
using CommunityToolkit.Maui.Views;

namespace LanvaNix.Library.Maui {
    
    /// <summary>
    /// The ProgressIndicator class provides functionality for managing the display 
    /// of a loading spinner popup in the UI, and also serves as the trigger for  
    /// performing actions after hiding the loading popup.
    ///
    /// It has a counter that keeps track of the number of "show" and "hide" progress 
    /// calls. The spinner popup is displayed after the "show" progress call, 
    /// which increments the counter. Conversely, the spinner is hidden after 
    /// the "hide" progress call, which decrements the counter. When the counter hits 0, 
    /// it indicates that the progress operation has been completed, and the spinner is 
    /// subsequently hidden from the user interface. At this point, any pending tasks 
    /// (such as alerts or navigations) are executed.
    /// 
    /// To safeguard against potential issues caused by unbalanced counter state,  
    /// such as the spinner being frozen due to unforeseen exceptions, the class 
    /// also incorporates a timeout timer that forcefully terminates the 
    /// progress indicator.
    ///
    /// The spinner will only be shown if there are no ongoing or completed progress  
    /// operations that occurred before the loading popup was launched.
    /// For instance, if there are two ongoing progress operations  
    /// (such as "ShowProgress()"  calls are called two times)  
    /// and one of them finishes  
    /// (through the "HideProgress()" call), the spinner will not be displayed  
    /// even if the other operation also finishes before the grace period expires,   
    /// and there are no pending tasks.
    ///
    /// To prevent an unnecessary display of the progress indicator for short-lived tasks,  
    /// the class incorporates a property called "GracePeriod".  
    /// During this grace period, the progress indicator remains invisible  
    /// but is eligible to be shown if a task takes longer than the "GracePeriod" duration.  
    /// This is especially useful for brief tasks, such as weather updates or score calculation,  
    /// that typically complete within milliseconds.
    /// </summary>
    public sealed class ProgressIndicator {
        int counter = 0;
        static readonly Lazy<ProgressIndicator> lazy = new Lazy<ProgressIndicator>(() => {
            var progressDependentTaskManager = new ProgressDependentTaskManager();
            return new ProgressIndicator(progressDependentTaskManager);
        });
        readonly object counterLock = new object();
        SpinnerPopup spinnerPopup;
        CancellationTokenSource timeoutCancellationSource;
        CancellationTokenSource watchdogCancellationSource;
        CancellationTokenSource gracePeriodCancellationSource;

        public TimeSpan GracePeriod { get; set; } = TimeSpan.FromMilliseconds(300);

        readonly IProgressDependentTaskManager taskManager;

        ProgressIndicator(IProgressDependentTaskManager taskManager) {
            this.taskManager = taskManager ?? throw new ArgumentNullException(nameof(taskManager));
        }

        public static ProgressIndicator Instance => lazy.Value;

        bool ShouldShowSpinner => counter == 1 && spinnerPopup == null;

        public TimeSpan? TemporaryTimeoutPeriod { get; set; }

        /// <summary>
        /// Shows the progress spinner by calling the asynchronous method <see cref="ShowProgressAsync"/>.
        /// </summary>
        public void ShowProgress()
        {
            _ = ShowProgressAsync();
        }

        /// <summary>
        /// Asynchronously shows the progress spinner.
        /// If the spinner should be shown, starts a background task that cancels the previous grace period task (if any),
        /// delays for a grace period, and then shows the spinner on the main thread if the grace period has not been canceled.
        /// If the spinner should not be shown, returns a completed task.
        ///
        /// Also starts the progress indicator timeout by calling <see cref="StartProgressIndicatorTimeout"/>
        /// and the awaiting tasks watchdog by calling <see cref="StartAwaitingTasksWatchdog"/>.
        /// </summary>
        /// <returns>
        /// A task representing the asynchronous operation of showing the progress spinner.
        /// </returns>
        public Task ShowProgressAsync() {
            lock (counterLock) {
                counter++;
            }

            StartProgressIndicatorTimeout();

            if ( ShouldShowSpinner ) {
                gracePeriodCancellationSource?.Cancel();
                gracePeriodCancellationSource = new CancellationTokenSource();
                var gradePeriodToken = gracePeriodCancellationSource.Token;
                
                Task.Run(async () => {
                    try {
                        await Task.Delay(GracePeriod, gradePeriodToken);
                        if ( ! gradePeriodToken.IsCancellationRequested ) {
                            MainThread.BeginInvokeOnMainThread(() => {
                                var currentPage = Shell.Current.CurrentPage;
                                
                                if ( currentPage is not null && ! gradePeriodToken.IsCancellationRequested ) {
                                    spinnerPopup ??= new SpinnerPopup();
                                    currentPage.ShowPopup(spinnerPopup);
                                }
                            });
                        }
                    } catch ( TaskCanceledException ) {
                        // Grace period wasn't reached
                    }
                });

                StartAwaitingTasksWatchdog();
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Hides the progress indicator by calling the asynchronous method <see cref="HideProgressAsync"/>.
        /// </summary>
        public void HideProgress()
        {
            _ = HideProgressAsync();
        }
        
        /// <summary>
        /// Asynchronously hides the progress indicator.
        /// Decrements the counter.
        /// If the counter reaches zero, cancels the timeout, watchdog, and grace period tasks.
        /// Then, on the main thread, asynchronously closes the spinner popup if it exists and sets it to null.
        /// Executes any pending tasks in the task manager.
        /// </summary>
        /// <returns>
        /// A task representing the asynchronous operation of hiding the progress indicator.
        /// </returns>
        public async Task HideProgressAsync() {
            bool reachedZero;
            lock (counterLock) {
                counter--;
                if ( counter < 0 ) {
                    counter = 0;
                }
                reachedZero = counter == 0;
            }

            if ( reachedZero ) {
                timeoutCancellationSource?.Cancel();
                watchdogCancellationSource?.Cancel();
                gracePeriodCancellationSource?.Cancel();

                await MainThread.InvokeOnMainThreadAsync(async () => {
                    if (spinnerPopup is not null) {
                        await spinnerPopup.CloseAsync();
                        spinnerPopup = null;
                    }
                });

                taskManager.ExecutePendingTasks();
            }
        }
        
        // Timeout for the progress indicator in case the counter gets out of balance.
        // (For instance, in a scenario where a progress indicator remains indefinitely
        // because HideProgress() was never called.)
        void StartProgressIndicatorTimeout() {
            // Cancel any previously ongoing timeout operation.
            timeoutCancellationSource?.Cancel();

            timeoutCancellationSource = new CancellationTokenSource();
            var timeoutToken = timeoutCancellationSource.Token;

            Task.Run(async () => {
                try {
                    var setTimeout = this.TemporaryTimeoutPeriod ?? TimeSpan.FromSeconds(15);
                    this.TemporaryTimeoutPeriod = null;
                    var cancellationDelay = GracePeriod.Add(setTimeout);
                    await Task.Delay(cancellationDelay, timeoutToken);
                    // Check for cancellation after the delay period.
                    if (!timeoutToken.IsCancellationRequested) {
                        lock (counterLock) {
                            counter = 0;
                        }
                        await HideProgressAsync();
                    }
                } catch (TaskCanceledException) {
                    // Timeout wasn't reached
                }
            });
        }

        // Watchdog for the progress indicator in case
        // awaiting tasks are completed before the spinner gets shown.
        void StartAwaitingTasksWatchdog() {
            // Cancel any previously ongoing watchdog operation.
            watchdogCancellationSource?.Cancel();

            watchdogCancellationSource = new CancellationTokenSource();
            var watchdogToken = watchdogCancellationSource.Token;

            Task.Run(async () => {
                try {
                    await Task.Delay(TimeSpan.FromSeconds(2), watchdogToken);
                    // Check for cancellation after the delay period.
                    if ( ! watchdogToken.IsCancellationRequested ) {
                        if ( taskManager.HasPendingTasks ) {
                            lock (counterLock) {
                                counter = 0;
                            }

                            await HideProgressAsync();
                        } else {
                            StartAwaitingTasksWatchdog();    
                        }
                    }
                } catch ( TaskCanceledException ) {
                    // The watchdog operation was canceled.
                }
            });
        }
        
        public int Counter => counter;
    }
}

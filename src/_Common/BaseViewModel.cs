/*
 * Base for page view models. Pages call OnPageLoaded once and OnPageAppearing on each appearance,
 * which runs LoadPage, and subclasses override LoadPageAsync to fetch data. Loads run on the
 * thread pool, either through ExecuteInitialPageLoadTask, which is guarded by IsBusy and the
 * loaded flag, or through ExecuteTaskWithLoading, which is unguarded and used by ReloadPage. Both
 * share IsBusy, the loaded flag and the ProgressIndicator singleton. A failed load is reported and
 * alerted, and it clears the loaded flag so the next appearance retries.
 */
using System;
using System.CodeDom.Compiler;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Maui.Controls;
using LanvaNix._Common.Utils;
using LanvaNix.ExtensionMethods;
using LanvaNix.Library.Maui;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Ads;
using LanvaNix.Services.Analytics;
using System.Text.RegularExpressions;

namespace LanvaNix._Common
{
    public partial class BaseViewModel<TDataReloadOptions> : ObservableObject, IDisposable where TDataReloadOptions : Enum
    {
        /// <summary>
        /// The toolkit source generator turns these fields into the observable Title and IsBusy
        /// properties. IsBusy also serves as the re-entry guard for page loads.
        /// </summary>
        [ObservableProperty]
        string title;

        [ObservableProperty]
        bool isBusy;

        /// <summary>
        /// Set only after a load task completes without throwing, and cleared by SetNeedsPageLoad,
        /// including when called from HandleError.
        /// </summary>
        bool _pageWasLoaded;

        Command navigateToBackCommand;

        /// <summary>
        /// LoadPage passes ForceDataReload false with default options; ReloadPage passes true with
        /// the caller's options.
        /// </summary>
        public readonly struct PageLoadArgs
        {
            public bool ForceDataReload { get; }

            public TDataReloadOptions DataReloadOptions { get; }

            internal PageLoadArgs(bool forceDataReload, TDataReloadOptions dataReloadOptions = default)
            {
                ForceDataReload = forceDataReload;
                DataReloadOptions = dataReloadOptions;
            }
        }

        #region Properties

        public LocalizationResourceManager AppResourceManager
        {
            get
            {
                return LocalizationResourceManager.Instance;
            }
        }

        public ImageResourceManager ImageResourceManager
        {
            get
            {
                return ImageResourceManager.Instance;
            }
        }

        public AdsManager AdsManager
        {
            get
            {
                return AdsManager.Instance;
            }
        }

        public ICommand NavigateToBackCommand
        {
            get
            {
                // Created on first read and cached, so every binding gets the same Command
                // instance.
                return navigateToBackCommand ?? (navigateToBackCommand = new Command(() => Navigation.NavigateBack()));
            }
        }

        /// <summary>
        /// With LoadOnFirstAppearance, LoadPage skips loading once a load has succeeded; override
        /// to ReloadOnEveryAppearance to load on each appearance.
        /// </summary>
        public virtual PageLoadBehavior PageLoadBehavior { get; } = PageLoadBehavior.LoadOnFirstAppearance;

        public bool ShowsProgressIndicator { get; set; } = true;

        protected bool PageWasLoaded => _pageWasLoaded;

        #endregion

        #region Constructors

        public BaseViewModel()
        {
        }

        #endregion

        #region Methods

        public virtual void Dispose()
        {
        }

        public virtual void OnPageLoaded()
        {
            OnScreenViewEvent();
        }

        public virtual void OnPageAppearing()
        {
            LoadPage();
        }

        public virtual void OnPageDissapearing()
        {
        
        }

        protected virtual void OnScreenViewEvent()
        {
            var screenName = GenerateScreenName();
            Analytics.Instance?.Log(new ScreenViewEvent(screenName));
        }

        private string GenerateScreenName()
        {
            var typeName = GetType().Name;
            // Removes the suffix case-insensitively, then inserts a space before each capital that
            // follows a lowercase letter: TeamRosterViewModel becomes TeamRoster, then Team
            // Roster.
            typeName = typeName.Replace("ViewModel", "", StringComparison.InvariantCultureIgnoreCase);
            return Regex.Replace(typeName, "([a-z])([A-Z])", "$1 $2");
        }

        public virtual void SetNeedsPageLoad()
        {
            _pageWasLoaded = false;
        }

        public virtual void LoadPage()
        {
            var loadArgs = new PageLoadArgs(false);

            // An enum value not listed here makes LoadPage do nothing.
            switch (PageLoadBehavior)
            {
                case PageLoadBehavior.LoadOnFirstAppearance:
                    ExecuteInitialPageLoadTask(() => LoadPageAsync(loadArgs), true);
                    break;

                case PageLoadBehavior.ReloadOnEveryAppearance:
                    ExecuteInitialPageLoadTask(() => LoadPageAsync(loadArgs), false);
                    break;
            }
        }

        /// <summary>
        /// Forces a load through ExecuteTaskWithLoading, which checks neither IsBusy nor the loaded
        /// flag, so it can overlap a load already running.
        /// </summary>
        public virtual void ReloadPage(TDataReloadOptions reloadOptions = default)
        {
            var loadArgs = new PageLoadArgs(true, reloadOptions);
            ExecuteTaskWithLoading(() => LoadPageAsync(loadArgs));
        }

        protected virtual Task LoadPageAsync(PageLoadArgs loadArgs)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Write-only. It sets IsBusy, then shows or hides the shared progress indicator to match.
        /// With ShowsProgressIndicator off, it only hides, and only when the indicator's Counter is
        /// positive.
        /// </summary>
        public bool IsLoading
        {
            set
            {
                IsBusy = value;

                if(ShowsProgressIndicator)
                {
                    HandleProgressIndicatorDisplay();
                    return;
                }

                if(ProgressIndicator.Instance.Counter > 0)
                {
                    ProgressIndicator.Instance.HideProgress();
                }
            }
        }

        private void HandleProgressIndicatorDisplay()
        {
            if(IsBusy)
            {
                ProgressIndicator.Instance.ShowProgress();
                return;
            }

            ProgressIndicator.Instance.HideProgress();            
        }

        /// <summary>
        /// When called from a load task, this runs on that task's thread-pool thread. Clearing the
        /// loaded flag lets the next LoadPage retry even under LoadOnFirstAppearance.
        /// </summary>
        public virtual void HandleError(Exception error)
        {
            error.ReportNonFatalException();
            Alerts.DisplayErrorAlert(error);
            SetNeedsPageLoad();
        }

        [Obsolete("Do not invoke directly. Use `LoadPage` and `LoadPageAsync` methods instead.")]
        protected bool ExecutePageLoadTask(Func<Task> taskFunc, bool cancelWhenLoaded = false)
        {
            return ExecuteInitialPageLoadTask(taskFunc, cancelWhenLoaded);
        }

        /// <summary>
        /// Returns false without starting anything when a load is running or, with
        /// skipIfAlreadyLoaded, when one has already succeeded. Otherwise it starts the task and
        /// returns true before the task finishes.
        /// </summary>
        private bool ExecuteInitialPageLoadTask(Func<Task> taskFunc, bool skipIfAlreadyLoaded = false)
        {
            if((_pageWasLoaded && skipIfAlreadyLoaded) || IsBusy)
            {
                return false;
            }

            // The progress indicator is shown only while the page has never loaded. Later loads
            // run quietly, with IsBusy alone.
            var showLoading = !_pageWasLoaded;
            // Set before Task.Run, so a second call made before the task starts still sees IsBusy
            // and returns false.
            IsBusy = true;

            _ = Task.Run(async () =>
            {
                try
                {
                    if(showLoading)
                    {
                        IsLoading = true; 
                    }

                    // A null taskFunc counts as an already completed load.
                    await (taskFunc?.Invoke() ?? Task.CompletedTask);
                    _pageWasLoaded = true;
                }
                catch(Exception exc)
                {
                    // Exceptions are caught here because the Task.Run result is discarded and
                    // would otherwise go unobserved.
                    HandleError(exc);
                }
                finally
                {
                    // Mirrors the start: setting IsLoading to false clears IsBusy and hides the
                    // indicator, while the quiet path only clears IsBusy.
                    if(showLoading)
                    {
                        IsLoading = false;
                    }
                    else
                    {
                        IsBusy = false;
                    }
                }
            });

            return true;
        }

        /// <summary>
        /// Forwards to ExecuteTaskWithLoading, which has no busy check, and returns true in every
        /// case.
        /// </summary>
        [Obsolete("Use `ExecuteTaskWithLoading` instead.")]
        protected bool ExecuteLoadingTask(Func<Task> taskFunc, bool skipIfAlreadyBusy = true)
        {
            ExecuteTaskWithLoading(taskFunc);
            return true;
        }

        /// <summary>
        /// Starts taskFunc on the thread pool with the indicator shown, without checking IsBusy.
        /// Errors go to HandleError, and the indicator is hidden in every outcome.
        /// </summary>
        protected virtual void ExecuteTaskWithLoading(Func<Task> taskFunc)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    IsLoading = true;
                    await (taskFunc?.Invoke() ?? Task.CompletedTask);
                }
                catch (Exception exc)
                {
                    HandleError(exc);
                }
                finally
                {
                    IsLoading = false;
                }
            });
        }

        /// <summary>
        /// If an existing action is ongoing, the new action will executed upon completion of the current action.
        /// Otherwise this action will execute immediately.  
        /// </summary>
        protected virtual void DeferProgressDependentAction(Action action)
        {
            TaskManager.Instance.ExecuteAction(action);
        }

        /// <summary>
        /// If an existing task is ongoing, the new task will executed upon completion of the current task.
        /// Otherwise this task will execute immediately.  
        /// </summary>
        protected virtual void DeferProgressDependentTask(Func<Task> taskFunc)
        {
            TaskManager.Instance.ExecuteTask(taskFunc);
        }
        #endregion
    }

    /// <summary>
    /// Non-generic form for view models with no reload options; MauiContentPage requires its view
    /// models to derive from it.
    /// </summary>
    public class BaseViewModel : BaseViewModel<NullDataReloadOptions>
    {
    }
}

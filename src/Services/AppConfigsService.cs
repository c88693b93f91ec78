/*
 * Loads the time-zone list from CalendarService after each successful login and shares one
 * in-flight or finished fetch among all callers. The constructor subscribes to
 * AuthenticationSuccess, whose handler starts the load without awaiting it. GetTimeZonesAsync
 * checks the field, then takes the semaphore and checks again, so only one fetch is started.
 * Concurrent callers await the same TaskCompletionSource. A failed fetch clears the field so that
 * the next call retries.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AsyncAwaitBestPractices;
using LanvaNix.Services.Authentication;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class AppConfigsService
    {
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        private TaskCompletionSource<List<SETimeZone>> _timeZonesTask;

        protected AuthenticationService AuthenticationService { get; }

        protected CalendarService CalendarService { get; }

        public AppConfigsService(AuthenticationService authenticationService, CalendarService calendarService)
        {
            AuthenticationService = authenticationService ?? throw new ArgumentException(nameof(authenticationService));
            CalendarService = calendarService ?? throw new ArgumentException(nameof(calendarService));

            AuthenticationService.AuthenticationSuccess += AuthenticationServiceAuthenticationSuccess;
        }

        protected virtual void AuthenticationServiceAuthenticationSuccess(object sender, AuthenticationSuccessEventArgs e)
        {
            LoadAppConfigWithUserLoginAsync().SafeFireAndForget();
        }

        public virtual async Task LoadAppConfigWithUserLoginAsync()
        {
            await GetTimeZonesAsync();
        }

        protected virtual async Task<List<SETimeZone>> GetTimeZonesAsync(CancellationToken cancellationToken = default)
        {
            // Fast path without the semaphore: once a fetch has started, callers await its task,
            // even if it is still running.
            if (_timeZonesTask != null)
            {
                return await _timeZonesTask.Task;
            }

            // The token only cancels waiting for the semaphore, not a fetch that is already
            // running.
            await _semaphore.WaitAsync(cancellationToken);
            try
            {
                // Checked again because another caller may have created the source while this one
                // waited.
                if (_timeZonesTask == null)
                {
                    _timeZonesTask = new TaskCompletionSource<List<SETimeZone>>();
                    // The fetch runs on the thread pool, so the semaphore is released right after
                    // the fetch starts rather than held for the whole network call.
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            _timeZonesTask.SetResult(await CalendarService.GetTimeZonesAsync(false));
                        }
                        catch (Exception ex)
                        {
                            // Continuations of the failed task may run inside SetException, so the
                            // field is cleared first and a retry made from them starts a new
                            // fetch.
                            var failedTask = _timeZonesTask;
                            _timeZonesTask = null;
                            failedTask.SetException(ex);
                        }
                    });
                }
            }
            finally
            {
                _semaphore.Release();
            }

            return await _timeZonesTask.Task;
        }
    }
}

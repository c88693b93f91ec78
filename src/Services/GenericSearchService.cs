/*
 * Provides debounced searching with an optional per-query result cache. Each SearchAsync call
 * cancels the previous call's token source and waits 250 ms, so when queries come quickly only the
 * newest one returns a result. For example, for "abc" then "abcd" within 250 ms, the "abc" call
 * throws OperationCanceledException. Search runs SearchAsync on the thread pool and reports
 * through a callback. BasicSearchService adapts this to string queries.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace LanvaNix.Services
{
    public abstract class GenericSearchService<TQuery, TResult> where TResult : class
    {
        public bool CacheResults { get; set; }

        public abstract bool IsValidQuery(TQuery query);

        protected ConcurrentDictionary<TQuery, TResult> ResultsCache { get; }
        protected CancellationTokenSource CancellationTokenSource { get; set; }
        protected abstract int GetItemCount(TResult result);

        public GenericSearchService()
        {
            ResultsCache = new ConcurrentDictionary<TQuery, TResult>();
        }

        /// <summary>
        /// The finalizer cancels any pending search and empties the cache.
        /// </summary>
        ~GenericSearchService()
        {
            CancelSearch();
            InvalidateCache();
        }

        public virtual void Search(TQuery query, SearchResultQueryHandler searchResultQueryHandler, SearchResultHandler resultHandler)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    var searchResults = await SearchAsync(query, searchResultQueryHandler);
                    resultHandler?.Invoke(query, searchResults, IsValidQuery(query));
                }
                catch (Exception ex)
                {
                    // A superseded search does not call resultHandler, but OnError still receives
                    // it.
                    if (!(ex is OperationCanceledException))
                    {
                        resultHandler?.Invoke(query, default, IsValidQuery(query), ex);
                    }
                    OnError(query, ex);
                }
            });
        }

        protected virtual void OnError(TQuery query, Exception ex)
        {

        }

        public virtual async Task<TResult> SearchAsync(TQuery query, SearchResultQueryHandler searchResultQueryHandler)
        {
            if (searchResultQueryHandler == null) throw new ArgumentNullException(nameof(searchResultQueryHandler));

            var cancellationTokenSource = ResetCancellationToken();
            var ct = cancellationTokenSource.Token;

            // The delay itself cannot be cancelled, so cancellation is only checked once it ends.
            await Task.Delay(250);

            ct.ThrowIfCancellationRequested();

            TResult results = null;

            // An invalid query returns null without calling the handler.
            if (IsValidQuery(query))
            {
                if (!CacheResults || !ResultsCache.TryGetValue(query, out results))
                {
                    results = await searchResultQueryHandler(query);
                    // Empty results are not cached, so they are fetched again next time.
                    bool hasResults = GetItemCount(results) > 0;

                    if (CacheResults && hasResults)
                    {
                        ResultsCache[query] = results;
                    }
                }
            }

            // A query that was superseded during the fetch is discarded here, even if its results
            // were already cached.
            ct.ThrowIfCancellationRequested();

            return results;
        }

        public virtual void CancelSearch()
        {
            CancellationTokenSource?.Cancel();
        }

        public virtual void InvalidateCache()
        {
            ResultsCache?.Clear();
        }

        protected virtual CancellationTokenSource ResetCancellationToken()
        {
            // Cancelling the old source before replacing it is what makes older pending searches
            // stop.
            CancellationTokenSource?.Cancel();
            CancellationTokenSource = new CancellationTokenSource();
            return CancellationTokenSource;
        }

        public delegate Task<TResult> SearchResultQueryHandler(TQuery query);
        public delegate void SearchResultHandler(TQuery query, TResult result, bool isValid, Exception error = null);
    }

    public abstract class BasicSearchService<TResult> : GenericSearchService<string, TResult> where TResult : class
    {
        public int MinimumQueryLength { get; set; } = 3;

        public override Task<TResult> SearchAsync(string query, SearchResultQueryHandler searchResultQueryHandler)
        {
            // Lowercasing and trimming make queries such as "ABC " and "abc" share one cache
            // entry.
            query = query?.ToLowerInvariant()?.Trim();
            return base.SearchAsync(query, searchResultQueryHandler);
        }

        public override bool IsValidQuery(string query)
        {
            // Length is measured after trimming: with the minimum of 3, " ab " becomes "ab" and is
            // invalid.
            query = query?.Trim() ?? string.Empty;
            return !string.IsNullOrWhiteSpace(query) && query.Length >= MinimumQueryLength;
        }
    }
}

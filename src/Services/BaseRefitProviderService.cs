/*
 * Turns a Refit call into an HttpQueryResponse so that failures come back as values, not as thrown
 * exceptions.
 */
using System;
using System.Threading.Tasks;
using Refit;

namespace LanvaNix.Services
{
    public class BaseRefitProviderService
    {
        protected virtual async Task<T> GetHttpRequestResultAsync<T> (Func<Task<T>> httpRequestFunc)
        {
            HttpQueryResponse<T> response = await ExecuteHttpRequestAsync(httpRequestFunc);
            // On any failure Result is default(T), so callers of this method see null or the
            // default value rather than the error.
            return response.Result;
        }

        protected virtual async Task<HttpQueryResponse<T>> ExecuteHttpRequestAsync<T>(Func<Task<T>> httpRequestFunc)
        {
            try
            {
                T result = await httpRequestFunc?.Invoke();

                return new HttpQueryResponse<T>(result);
            }
            catch (ApiException apiEx)
            {
                // Keeps the HTTP status that Refit reports, whereas the other failure cases are
                // recorded as Continue.
                return new HttpQueryResponse<T>(apiEx, apiEx.StatusCode);
            }
            catch (TaskCanceledException ex)
            {
                // A TaskCanceledException, such as a request timing out, is reported as a
                // TimeoutException that wraps the original exception.
                return new HttpQueryResponse<T>(new TimeoutException(ex.Message, ex));
            }
            catch (Exception ex)
            {
                return new HttpQueryResponse<T>(ex);
            }
        }
    }
}

/*
 * Fetches the sports list through the Refit interface and unwraps its response envelope. Failures
 * are turned into null by the base class helper.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
    public class SEBossRefitProviderService : BaseRefitProviderService
    {
        protected ISEBossRefitService api;

        /// <summary>
        /// Initializes a new instance of the <see cref="SEBossRefitProviderService"/> class.
        /// </summary>
        /// <param name="api">Api.</param>
        public SEBossRefitProviderService(ISEBossRefitService api)
        {
            this.api = api;
        }

        public virtual async Task<List<SESport>> GetSportsAsync()
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                BaseResponse<List<SESport>> result = await api.GetSportsAsync();
                // A null envelope yields a null list rather than an exception.
                return result?.Result;
            });
        }
    }
}

/*
 * Exposes the venue and sub-venue endpoints of ISELocationRefitService, passing each call through
 * the base class's GetHttpRequestResultAsync and returning the whole BaseResponse, so callers such
 * as LocationService read Result and handle a null response themselves.
 */
using LanvaNix.Services.Models;
using Refit;

namespace LanvaNix.Services
{
    public class SELocationRefitProviderServices : BaseRefitProviderService
    {
        ISELocationRefitService api;
        public SELocationRefitProviderServices(ISELocationRefitService api)
        {
            this.api = api;
        }

        public virtual async Task<BaseResponse<List<Venue>>> GetVenuesAsync(int orgId)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetVenuesAsync(orgId);
                return response;
            });
        }

        public virtual async Task<BaseResponse<List<SubVenue>>> GetSubVenuesAsync(int venueId)
        {
            return await GetHttpRequestResultAsync(async () =>
            {
                var response = await api.GetSubVenuesAsync(venueId);
                return response;
            });
        }
    }
}

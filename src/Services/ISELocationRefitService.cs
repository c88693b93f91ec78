/*
 * Refit contract for venues: list an organization's venues by org id, then a venue's subvenues by
 * venue id.
 */
using Refit;
using LanvaNix.Services.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services;

public interface ISELocationRefitService
{
	[Get("/venues")]
	Task<BaseResponse<List<Venue>>> GetVenuesAsync([AliasAs("org_id")] int orgId);

	[Get("/subvenues")]
	Task<BaseResponse<List<SubVenue>>> GetSubVenuesAsync([AliasAs("venue_id")] int venueId);
}

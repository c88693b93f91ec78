/*
 * Refit contract that fetches all sports wrapped in a BaseResponse.
 */
using Refit;
using LanvaNix.Services.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services;

public interface ISEBossRefitService
{
	[Get("/sports")]
	Task<BaseResponse<List<SESport>>> GetSportsAsync();
}

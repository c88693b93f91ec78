using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
	/// <summary>
	/// API Interface for LanvaNix.Evviria API Call
	/// </summary>
	public interface ISEUserPersonaRefitService
	{
		/// <summary>
		/// Returns a list of person personas based off of the member's token.
		/// </summary>
		/// <returns></returns>
		[Get("/personas/mine?type=self")]
		Task<BaseResponse<List<Persona>>> GetPersonaAsync();

		/// <summary>
		/// Returns a list of person personas based off of the member's token.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[Get("/personas/{id}")]
		Task<BaseResponse<Persona>> GetPersonaByIdAsync(string id);

		/// <summary>
		/// gets a list of all person personas for a given user.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[Get("/users/{id}/personas?include_listeners=1")]
		Task<BaseResponse<List<Persona>>> GetUserPersonasByIdAsync(string id);

		/// <summary>
		/// Updates a user's persona.
		/// </summary>
		/// <param name="userProfileId"></param>
		/// <param name="personaUpdateRequest"></param>
		/// <returns></returns>
		[Put("/user_personas/{userProfileId}")]
		Task<BaseResponse<Persona>> UpdateUserPersonaProfileByIdAsync(string userProfileId, [Body] Persona personaUpdateRequest);

		/// <summary>
		/// specifies a user ID of their guardian's user ID.
		/// </summary>
		/// <param name="addGuardianRequest"></param>
		/// <returns></returns>
		[Post("/persona_listenees")]
		Task<BaseResponse<PersonaListener>> PostPersonaListeneesAsync([Body] AddGuardianRequest addGuardianRequest);

		/// <summary>
		/// Deletes a persona_listener connection.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[Delete("/persona_listenees/{id}")]
		Task<BaseResponse> DeletePersonaListeneesByIdAsync(int id);

		/// <summary>
		/// Resends an invitation to the target persona listenee.
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		[Put("/persona_listenees/{id}/resend_invite")]
		Task<BaseResponse<Persona>> PersonaListeneeInviteResendInviteByIdAsync(string id);

	}
}

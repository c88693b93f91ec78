/*
 * Calls the persona endpoints of the team platform API: personas by id or user, profile updates and
 * guardians (persona listenees). Reads answer null when a call fails; the guardian removal and the
 * invite resend report their outcome instead.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
	public class SEUserPersonaRefitProviderService : BaseRefitProviderService
	{
		protected ISEUserPersonaRefitService api;

		public SEUserPersonaRefitProviderService(ISEUserPersonaRefitService api) => this.api = api;

		public virtual Task<Persona> GetPersonaByIdAsync(string id)
		{
			return GetHttpRequestResultAsync(async () => (await api.GetPersonaByIdAsync(id))?.Result);
		}

		public virtual Task<List<Persona>> GetUserPersonasByIdAsync(string userId)
		{
			return GetHttpRequestResultAsync(async () => (await api.GetUserPersonasByIdAsync(userId))?.Result);
		}

		public virtual Task<Persona> UpdateUserPersonaProfileByIdAsync(string userProfileId, Persona persona)
		{
			return GetHttpRequestResultAsync(async () => (await api.UpdateUserPersonaProfileByIdAsync(userProfileId, persona))?.Result);
		}

		/// <summary>
		/// Sends a new profile image for the persona: the persona as it is, with the image request.
		/// </summary>
		public virtual async Task<Persona> UpdateUserPersonaProfileByIdAsync(string userProfileId, UpdateProfileImageRequest request)
		{
			var persona = await GetPersonaByIdAsync(userProfileId);
			if (persona is null)
			{
				return null;
			}

			persona.ProfileImageRequest = request?.ProfileImageRequest;
			return await UpdateUserPersonaProfileByIdAsync(userProfileId, persona);
		}

		public virtual Task<PersonaListener> PostPersonaListeneesAsync(AddGuardianRequest request)
		{
			return GetHttpRequestResultAsync(async () => (await api.PostPersonaListeneesAsync(request))?.Result);
		}

		/// <summary>
		/// Removes the guardian link; answers its id once removed, else 0.
		/// </summary>
		public virtual async Task<int> DeletePersonaListeneesByIdAsync(int id)
		{
			var response = await ExecuteHttpRequestAsync(() => api.DeletePersonaListeneesByIdAsync(id));
			return response.Success ? id : 0;
		}

		/// <summary>
		/// Sends the guardian invitation again; true when it was sent.
		/// </summary>
		public virtual async Task<bool> PersonaListeneeInviteResendInviteByIdAsync(string id)
		{
			var response = await ExecuteHttpRequestAsync(() => api.PersonaListeneeInviteResendInviteByIdAsync(id));
			return response.Success;
		}
	}
}

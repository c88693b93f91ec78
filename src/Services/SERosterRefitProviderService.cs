/*
 * Wraps each call on the injected ISERosterRefitService in the base class's
 * GetHttpRequestResultAsync and returns what that yields. Most methods take the Result member of
 * the response the API returns. GetTeamRosterByTeamInstanceIdAsync and GetSportsAsync return the
 * response itself. All methods are virtual, so a subclass can replace any single call.
 */
using LanvaNix.Services.Models;
using LanvaNix.Services.Model;
using System.Text.Json;
using LanvaNix.Services;

namespace LanvaNix.Services
{
    public class SERosterRefitProviderService: BaseRefitProviderService
    {
        // MARK: Initialization
        protected ISERosterRefitService api;

        /// <summary>
        /// The api reference is stored as given, with no null check, and every method uses it.
        /// </summary>
        public SERosterRefitProviderService(ISERosterRefitService api) => this.api = api;

        public virtual async Task<Roster> GetTeamRosterByIdAsync(string id)
        {
            // The ?. makes the lambda produce null when the API returns no response object. Result
            // here is a member of that response, not Task.Result, because the call is already
            // awaited.
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.GetTeamsRosterByIdAsync(id))?.Result);
            return returnValue;
        }

        public virtual async Task<TeamInstanceRoster?> GetTeamRosterByTeamInstanceIdAsync(int id)
        {
            // Returns the response directly as a nullable type, with no Result unwrapping.
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.GetTeamRosterByTeamInstanceIdAsync(id)));
            return returnValue;
        }

        public virtual async Task<Roster> DeleteRosteredPersonaByIdAsync(string id)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.DeleteRosteredPersonaByIdAsync(id))?.Result);
            return returnValue;
        }

        public virtual async Task<RosterInviteRemindResponse> RosterInviteRemindByIdAsync(string id)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.RosterInviteRemindByIdAsync(id))?.Result);
            return returnValue;
        }

        public virtual async Task<RosterInviteRemindResponse> UpdateRosteredPersonaEmailAddressAsync(string id, RosterInviteRemindResponse email)
        {
            // This uses plain .Result, unlike the roster lookups, so a null response makes the
            // delegate throw a NullReferenceException instead of producing null.
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.UpdateRosteredPersonaEmailAddressAsync(id, email)).Result);
            return returnValue;
        }

        public virtual async Task<RosterInviteRemindResponse> AddRosteredPersonaEmailAddressAsync(string id, RosterInviteRemindResponse email)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.AddRosteredPersonaEmailAddressAsync(id, email)).Result);
            return returnValue;
        }

        public virtual async Task<RosterPersona> UpdateRosteringPersonaByIdAsync(string id, RosteringPersonaRequest updatedPersona)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.UpdateRosteringPersonaByIdAsync(id, updatedPersona)).Result);
            return returnValue;
        }

        /// <summary>
        /// Takes no id, so the target comes only from the request body.
        /// </summary>
        public virtual async Task<RosterPersona> AddRosteredPersonaAsync(RosteringPersonaRequest updatedPersona)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.AddRosteredPersonaAsync(updatedPersona)).Result);
            return returnValue;
        }

        public virtual async Task<List<SportPosition>> GetSportPositionsAsync(int sportId)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.GetSportPositionsAsync(sportId)).Result);
            return returnValue;
        }

        public virtual async Task<List<Sport>> GetSportsAsync()
        {
            // Like the team-instance lookup, the list is returned as the API gives it, without
            // unwrapping.
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.GetSportsAsync()));
            return returnValue;
        }

        public virtual async Task<RosteringPersona> RosteringPersonasByIdAsync(string id)
        {
            var returnValue = await GetHttpRequestResultAsync(async () => (await api.RosteringPersonasByIdAsync(id)).Result);
            return returnValue;
        }
    }
}

/*
 * Refit contract for rosters and roster members. It reads a public roster, a team instance's
 * roster and one persona's full details. It adds, updates and deletes personas, adds or changes
 * invitation e-mails, and sends invitation reminders. It also lists positions for a sport and
 * lists sports.
 */
using Refit;
using LanvaNix.Services.Models;
using LanvaNix.Services.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanvaNix.Services;

public interface ISERosterRefitService
{
    /// <summary>
    /// The parameter is named id, so Refit fills {id} without AliasAs.
    /// </summary>
    [Get("/v3/rosters/{id}/public")]
    Task<BaseResponse<Roster>> GetTeamsRosterByIdAsync(string id);

    /// <summary>
    /// Returns TeamInstanceRoster directly, not wrapped in BaseResponse, with the id sent in the
    /// query.
    /// </summary>
    [Get("/rosters/show")]
    Task<TeamInstanceRoster> GetTeamRosterByTeamInstanceIdAsync([AliasAs("team_instance_id")] int teamInstanceId);

    [Put("/v3/roster_personas/{id}/invitations/remind")]
    Task<BaseResponse<RosterInviteRemindResponse>> RosterInviteRemindByIdAsync(string id);

	/// <summary>
	/// PUT changes an existing invitation address; AddRosteredPersonaEmailAddressAsync POSTs to the
	/// same route to add one. Both send RosterInviteRemindResponse as the body.
	/// </summary>
	[Put("/v3/roster_personas/{id}/invitations")]
	Task<BaseResponse<RosterInviteRemindResponse>> UpdateRosteredPersonaEmailAddressAsync(string id, [Body] RosterInviteRemindResponse emailAddress);

	[Post("/v3/roster_personas/{id}/invitations")]
	Task<BaseResponse<RosterInviteRemindResponse>> AddRosteredPersonaEmailAddressAsync(string id, [Body] RosterInviteRemindResponse emailAddress);

    /// <summary>
    /// The query flags are fixed in the route. Every call asks for contact info, guardians, owner
    /// and the rostering persona, and excludes players.
    /// </summary>
    [Get("/ngin/v2/rostering_personas/{id}?exclude_rostering_persona_players=1&include_contact_info=1&include_guardians=1&include_owner=1&include_rostering_persona=1")]
    Task<BaseResponse<RosteringPersona>> RosteringPersonasByIdAsync(string id);

	[Put("/v3/roster_personas/{id}")]
	Task<BaseResponse<RosterPersona>> UpdateRosteringPersonaByIdAsync(string id, [Body] RosteringPersonaRequest updatedPersona);

	[Post("/v3/roster_personas")]
	Task<BaseResponse<RosterPersona>> AddRosteredPersonaAsync([Body] RosteringPersonaRequest updatedPersona);

	[Get("/positions")]
    Task<BaseResponse<List<SportPosition>>> GetSportPositionsAsync([AliasAs("sport_id")] int sportId);

	/// <summary>
	/// Deleting returns the roster wrapped in BaseResponse.
	/// </summary>
	[Delete("/v3/roster_personas/{id}")]
	Task<BaseResponse<Roster>> DeleteRosteredPersonaByIdAsync(string id);

	/// <summary>
	/// Unlike ISEBossRefitService, this returns a bare List of Sport with no BaseResponse wrapper.
	/// </summary>
	[Get("/sports")]
	Task<List<Sport>> GetSportsAsync();
}

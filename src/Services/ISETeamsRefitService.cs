using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using LanvaNix.Services.Model;
using LanvaNix.Services.Models;

namespace LanvaNix.Services
{
	/// <summary>
	/// API Interface for LanvaNix.Evviria API Call
	/// </summary>
	public interface ISETeamsRefitService
	{
		/// <summary>
		/// Get all the teams the user belongs to
		/// </summary>
		/// <param name="page">Default 1</param>
		/// <param name="perPage">Default 100</param>
		/// <param name="originatorSystems">ex. ["facilities_reservation", "registration_plus"]</param>
		/// <param name="primary">Default 1</param>
		/// <param name="withRetired">Default 1</param>
		/// <param name="assign_ngin_team_permissions">Default 1</param>
		/// <param name="with_user_team_rolls">Default 1</param>
		/// <param name="includeFavorites">Default 1</param>
		/// <returns>List of teams the user owns</returns>
		[Get("/v3/teams/mine")]
		Task<BaseResponse<List<TSTeam>>> GetMyTeamsAsync([AliasAs("page")] int page, [AliasAs("per_page")] int perPage, [Query(CollectionFormat.Csv), AliasAs("originator_system")] IList<string> originatorSystems, [AliasAs("primary")] int primary = 1, [AliasAs("with_retired")] int withRetired = 1, [AliasAs("assign_ngin_team_permissions")] int assign_ngin_team_permissions = 1, [AliasAs("with_user_team_roles")] int with_user_team_rolls = 1, [AliasAs("include_favorites")] int includeFavorites = 1);

		/// <summary>
		/// Get all the teams user is an admin in.
		/// </summary>
		/// <param name="teamIds">Team Id's user belongs to</param>
		/// <param name="originatorSystems">ex. ["facilities_reservation", "registration_plus"]</param>
		/// <param name="primary">Default 1</param>
		/// <returns>List of teams the user owns</returns>
		[Get("/v3/teams/mine/admin")]
		[Obsolete("Use the Assignments Roles endpoint instead to know if the user is a Team admin")]
		Task<TeamsMineResponse> GetMyAdminTeamsAsync([Query(CollectionFormat.Csv), AliasAs("t_ids")] IList<string> teamIds, [Query(CollectionFormat.Csv), AliasAs("originator_system")] IList<string> originatorSystems, [AliasAs("primary")] int primary = 1);

		/// <summary>
		/// Search for teams
		/// </summary>
		/// <param name="q">The query string. search by id, name or "{program} {org} {team name}", or "{program} {team name}"</param>
		/// <param name="page">Default 1</param>
		/// <param name="perPage">Default 100</param>
		/// <param name="originatorSystems">ex. ["facilities_reservation", "registration_plus"]</param>
		/// <param name="currentSubseasonOnly">Any team association in the current subseason will be considered a match</param>
		/// <param name="primary">Default 1</param>
		/// <param name="teamSearchOrgNameW">Give organization name matches an X times higher score than matches in team</param>
		/// <param name="teamSearchTeamNameW">Give team name matches an X times higher score than matches else</param>
		/// <param name="teamSearchAndW">Adjust results of a team search where the search string contains the team name AND the program name</param>
		/// <param name="teamSearchProgPrimW">Any team associated with a program that matches the search strings primary program will get an score adjustment</param>
		/// <param name="teamSearchProgSecW">Any team associated with a program that matches the search strings secondary program will get an score adjustment</param>
		/// <param name="teamSearchMyTeam">increases score for teams that the user is a member of by 100%</param>
		/// <param name="with_user_team_rolls">Default 1</param>
		/// <param name="teamSearchMyOrgW">teamSearchMyOrgW</param>
		/// <returns></returns>
		[Get("/v3/teams/search")]
		Task<TeamsSearchResponse> SearchAsync([AliasAs("q")] string q, [AliasAs("page")] int page, [AliasAs("per_page")] int perPage, [Query(CollectionFormat.Csv), AliasAs("originator_systems")] IList<string> originatorSystems, [AliasAs("current_subseason_only")] bool currentSubseasonOnly = true, [AliasAs("primary")] bool primary = true, [AliasAs("team_search_org_name_w")] int teamSearchOrgNameW = 49, [AliasAs("team_search_team_name_w")] int teamSearchTeamNameW = 50, [AliasAs("team_search_and_w")] int teamSearchAndW = 10, [AliasAs("team_search_prog_prim_w")] int teamSearchProgPrimW = 25, [AliasAs("team_search_prog_sec_w")] int teamSearchProgSecW = 25, [AliasAs("team_search_my_team_w")] int teamSearchMyTeam = 100, [AliasAs("with_user_team_roles")] int with_user_team_rolls = 1, [AliasAs("team_search_my_org_w")] int teamSearchMyOrgW = 100);

		/// <summary>
		/// Return a team by its id
		/// </summary>
		/// <param name="teamId">The id of the target team, i.e. 12345678-1234-1234-1234-1234567890ab</param>
		/// <param name="withOpponents">Should return list of opponents for the selected team, default true</param>
		/// <param name="with_user_team_rolls">Default 1</param>
		/// <returns>the selected team</returns>
		[Get("/v3/teams/{id}")]
		Task<BaseResponse<TSTeam>> GetTeamAsync([AliasAs("id")] string teamId, [AliasAs("with_opponents")] bool withOpponents = true, [AliasAs("with_user_team_roles")] int with_user_team_rolls = 1);

		/// <summary>
		/// Get all teams user owns
		/// </summary>
		/// <param name="originatorSystems">ex. ["facilities_reservation", "registration_plus"]</param>
		/// <param name="teamIds">Team Id's user belongs to</param>
		/// <param name="primary">Defaut 1</param>
		/// <returns></returns>
		[Get("/v3/teams")]
		Task<BaseResponse<List<TSTeam>>> GetTeamsAsync([Query(CollectionFormat.Csv), AliasAs("t_ids")] IList<string> teamIds, [Query(CollectionFormat.Csv), AliasAs("originator_system")] IList<string> originatorSystems, [AliasAs("primary")] int primary = 1);

		/// <summary>
		/// Returns teams detailed (for divisional scheduling teams). 
		/// </summary>
		/// <param name="nginteamId"></param>
		/// <returns></returns>
		[Get("/teams/{nginteamId}")]
		Task<BaseResponse<TeamInfo>> GetTeamInfoAsync([AliasAs("nginteamId")] string nginteamId);

		/// <summary>
		/// Returns stat modules available for selected team.
		/// </summary>
		/// <param name="sportId"></param>
		/// <returns></returns>
		[Get("/stat_modules")]
		Task<List<StatModules>> StatModulesAsync([AliasAs("sport_id")] int sportId);

		/// <summary>
		/// Returns Standings for each team in the subseason.
		/// </summary>
		/// <param name="subSeasonId"></param>
		/// <param name="teamInstanceId"></param>
		/// <param name="formatted">Returns data back to the API values.</param>
		/// <returns></returns>
		[Get("/standings")]
		Task<List<Standings>> GetStandings([AliasAs("subseason_id")] int subSeasonId,
			[AliasAs("team_instance_id")] int teamInstanceId,
			[AliasAs("formatted")] int formatted = 1);

		/// <summary>
		/// Returns Stats for team in specified subseason
		/// </summary>
		/// <param name="statModules"></param>
		/// <param name="teamId"></param>
		/// <param name="subseasonId"></param>
		/// <returns></returns>
		[Get("/subseason_team_stats")]
		Task<TeamStats> GetTeamStatsAsync([Query(CollectionFormat.Multi), AliasAs("stat_module_ids[]")] IList<string> statModules,
			[AliasAs("team_id")] int teamId,
			[AliasAs("subseason_id")] int subseasonId);

		/// <summary>
		/// Returns stats for each player on the selected team.
		/// </summary>
		/// <param name="statModules"></param>
		/// <param name="teamId"></param>
		/// <param name="subseasonId"></param>
		/// <returns></returns>
		[Get("/subseason_player_stats")]
		Task<List<Stat>> GetPlayerStats([Query(CollectionFormat.Multi), AliasAs("stat_module_ids[]")] IList<string> statModules,
			[AliasAs("team_id")] int teamId,
			[AliasAs("subseason_id")] int subseasonId);

		/// <summary>
		/// Returns game stats for each player on the selected team.
		/// </summary>
		/// <param name="statModules"></param>
		/// <param name="playerId"></param>
		/// <returns></returns>
		[Get("/game_player_stats")]
		Task<List<PlayerGameStats>> GetPlayerGameStatsAsync([Query(CollectionFormat.Multi), AliasAs("stat_module_ids[]")] IList<string> statModules,
			[AliasAs("player_id")] string playerId);

		/// <summary>
		/// Returns all the menus available based off of the team id
		/// </summary>
		/// <param name="teamId"></param>
		/// <param name="hideForFans">Default 1</param>
		/// <returns></returns>
		[Get("/v3/teams/{teamId}/menu_items")]
		Task<BaseResponse<List<TeamDetailsMenuItem>>> TeamDetailsMenuItemsAsync(string teamId, [AliasAs("hide_for_fans")] int hideForFans = 1);

		/// <summary>
		/// Create a new Team
		/// </summary>
		/// <param name="request">the create team model</param>
		/// <returns>the new created team</returns>
		[Post("/v3/teams")]
		Task<BaseResponse<TSTeam>> CreateTeamAsync([Body] CreateTeamRequest request);

		/// <summary>
		/// Update the selected team
		/// </summary>
		/// <param name="request">the team model</param>
		/// <param name="teamId">the team id</param>
		/// <returns>the updated team</returns>
		[Put("/v3/teams/{teamId}")]
		Task<BaseResponse<TSTeam>> UpdateTeamInfoAsync([Body] CreateTeamRequest request, [AliasAs("teamId")] string teamId);

		/// <summary>
		/// Favorite a team
		/// </summary>
		/// <param name="teamId"></param>
		/// <param name="request"></param>
		/// <returns></returns>
		[Post("/v3/user_favorite_teams")]
		Task<HttpResponseMessage> FavoriteTeamAsync([AliasAs("t_id")] string teamId, [Body] FavoriteTeamRequest request);

		/// <summary>
		/// Remove a favorited team
		/// </summary>
		/// <param name="teamId"></param>
		/// <returns></returns>
		[Delete("/v3/user_favorite_teams/by_team_id/{teamId}")]
		Task<HttpResponseMessage> RemoveFavoriteTeam([AliasAs("teamId")] string teamId);

		/// <summary>
		/// Delete a selected teeam
		/// </summary>
		/// <param name="teamId"></param>
		[Delete("/v3/teams/{teamId}")]
		Task<System.Threading.Tasks.TaskStatus> DeleteTeamAsync([AliasAs("teamId")] string teamId);

		/// <summary>
		/// Get presigned url needed for uploading a team avatar image
		/// </summary>
		[Post("/v3/assets/presign")]
		Task<BaseResponse<AssetsPresignResponse>> PostAssetsPresignAsync([Body] AssetsPresignRequest body);

		/// <summary>
		/// Update Teams avatar image
		/// </summary>
		[Put("/v3/teams/{teamId}")]
		Task<BaseResponse<TSTeam>> PutTeamAvatarImageAsync([AliasAs("teamId")] string teamId, [Body] UpdateTeamAvatarImageRequest body);

		/// <summary>
		/// Get all the opponents of selected team
		/// </summary>
		/// <param name="teamId"></param>
		/// <returns></returns>
		[Get("/v3/teams/{id}/opponents")]
		Task<BaseResponse<List<TSTeam>>> GetOpponentsAsync([AliasAs("id")] string teamId);

		/// <summary>
		/// Create an opponent
		/// </summary>
		/// <param name="teamId"></param>
		/// <param name="opponentName">the opponent name to create</param>
		/// <returns>the created opponent</returns>
		[Post("/v3/teams/{id}/opponents")]
		Task<BaseResponse<TSTeam>> CreateOpponentAsync([AliasAs("id")] string teamId, [AliasAs("name")] string opponentName);

		/// <summary>
		/// Get a list of team messages
		/// </summary>
		/// <param name="teamId"></param>
		/// <param name="page">Default 1</param>
		/// <param name="perPage">Default 15</param>
		/// <param name="direction">Defalt "descending"</param>
		/// <param name="mailFolderName">Default "inbox"</param>
		/// <param name="orderBy">Default "created_at"</param>
		/// <returns></returns>
		[Get("/team_messages")]
		Task<BaseResponse<List<TeamMessage>>> GetTeamMessagesAsync([AliasAs("team_id")] int teamId,
			[AliasAs("page")] int page,
			[AliasAs("per_page")] int perPage,
			[AliasAs("direction")] string direction,
			[AliasAs("mail_folder_name")] string mailFolderName,
			[AliasAs("order_by")] string orderBy);

		/// <summary>
		/// Archives the selected team message
		/// </summary>
		/// <param name="messageId">Team message id</param>
		/// <param name="body">Archive team message request</param>
		/// <returns></returns>
		[Put("/team_messages/{messageId}")]
		Task<BaseResponse<TeamMessage>> UpdateTeamMessageAsync([AliasAs("messageId")] int messageId, [Body] UpdateTeamMessage body);

		/// <summary>
		/// Posts a team message
		/// </summary>
		/// <param name="body">Insert team message request</param>
		/// <returns></returns>
		[Post("/team_messages")]
		Task<BaseResponse<TeamMessage>> PostTeamMessageAsync([Body] PostTeamMessage body);

		/// <summary>
		/// Returns players part of a team.
		/// </summary>
		/// <param name="seasonId"></param>
		/// <param name="teamId"></param>
		/// <param name="perPage"></param>
		/// <returns></returns>
		[Get("/players")]
		Task<BaseResponse<List<SeasonedTeamMember>>> GetSeasonedTeamMembersAsync([AliasAs("season_id")] int seasonId,
			[AliasAs("team_id")] int teamId,
			[AliasAs("per_page")] int perPage);

		/// <summary>
		/// Returns a list of news Articles for a team.
		/// </summary>
		/// <param name="teamNginId"></param>
		/// <param name="limit"></param>
		/// <param name="page"></param>
		/// <returns></returns>
		[Get("/news_articles")]
		Task<List<TeamNewsArticle>> GetTeamNewsArticlesAsync([AliasAs("connections[team][]")] string teamNginId,
			[AliasAs("limit")] int limit,
			[AliasAs("page")] int page);

		/// <summary>
		/// Returns a list of photo galleries for a team.
		/// </summary>
		[Get("/photo_galleries")]
		Task<List<TeamPhotoGallery>> GetTeamPhotoGalleriesAsync([AliasAs("object_id")] string objectId, [AliasAs("object_type")] string objectType);

		/// <summary>
		/// Returns a single gallery
		/// </summary>
		[Get("/photo_galleries/{gallery_id}")]
		Task<List<TeamGalleryPhoto>> GetTeamPhotoGalleryAsync([AliasAs("gallery_id")] string galleryId);

		/// <summary>
		/// Returns a list of video galleries for a team.
		/// </summary>
		[Get("/video_galleries")]
		Task<List<TeamVideoGallery>> GetTeamVideoGalleriesAsync([AliasAs("object_id")] string objectId, [AliasAs("object_type")] string objectType);

		/// <summary>
		/// Returns a single video gallery
		/// </summary>
		[Get("/video_galleries/{gallery_id}")]
		Task<List<TeamGalleryVideo>> GetTeamVideoGalleryAsync([AliasAs("gallery_id")] string galleryId);

		/// <summary>
		/// Returns a single aws signed url
		/// </summary>
		[Post("/s3_signed_url")]
		Task<AWSSignedUrl> PostS3SignedUrlAsync([AliasAs("key")] string s3Key);

		/// <summary>
		/// Post a gallery photo for the team gallery
		/// </summary>
		[Post("/gallery_photos")]
		Task<TeamGalleryPhoto> PostGalleryPhotoAsync([Body] BaseGalleryMediaRequest body);

		/// <summary>
		/// Post a gallery video for the team gallery
		/// </summary>
		[Post("/uploaded_videos")]
		Task<GalleryUploadedVideo> PostGalleryVideoAsync([Body] BaseGalleryMediaRequest body);

		/// <summary>
		/// Update a gallery photo for the team gallery
		/// </summary>
		[Put("/gallery_photos/{mediaId}")]
		Task<TeamGalleryPhoto> UpdateGalleryPhotoAsync([Body] BaseGalleryMediaRequest body, [AliasAs("mediaId")] string mediaId);

		/// <summary>
		/// Update a gallery video for the team gallery
		/// </summary>
		[Put("/uploaded_videos/{mediaId}")]
		Task<GalleryUploadedVideo> UpdateGalleryVideoAsync([Body] BaseGalleryMediaRequest body, [AliasAs("mediaId")] string mediaId);

		/// <summary>
		/// Delete a gallery photo for the team gallery
		/// </summary>
		[Delete("/gallery_photos/{mediaId}")]
		Task<System.Threading.Tasks.TaskStatus> DeleteGalleryPhotoAsync([AliasAs("mediaId")] string mediaId);

		/// <summary>
		/// Delete a gallery video for the team gallery
		/// </summary>
		[Delete("/uploaded_videos/{mediaId}")]
		Task<System.Threading.Tasks.TaskStatus> DeleteGalleryVideoAsync([AliasAs("mediaId")] string mediaId);
	}
}

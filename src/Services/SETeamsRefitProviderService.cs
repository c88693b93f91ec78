/*
 * Wraps each call of an ISETeamsRefitService client for teams, opponents, team messages, stats,
 * news and gallery media behind public methods, all of them virtual. Nearly every method passes a
 * lambda making one client call to the inherited GetHttpRequestResultAsync and returns what that
 * helper yields; PostS3SignedUrlAsync alone calls the client directly. The lambdas differ in what
 * they pass on: some unwrap a Result property, some return the client's value unchanged, and one
 * reduces the response to a success flag. The client given to the constructor is the only shared
 * state, and no method here needs another to have run first.
 */
using LanvaNix.Services.Models;

namespace LanvaNix.Services;
public class SETeamsRefitProviderService : BaseRefitProviderService
{
    /// <summary>
    /// The client every method goes through; it is protected and not readonly, so a derived class
    /// can both use and reassign it.
    /// </summary>
    protected ISETeamsRefitService api;

    public SETeamsRefitProviderService(ISETeamsRefitService api)
    {
        this.api = api;
    }


    /// <summary>
    /// The lambda unwraps Result; the null-conditional means a null response from the client
    /// becomes a null result instead of an exception inside the lambda. withOpponents defaults to
    /// true and is forwarded unchanged.
    /// </summary>
    public virtual async Task<Model.TSTeam>? GetTeamAsync(string teamId, bool withOpponents = true)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.GetTeamAsync(teamId, withOpponents);
            return res?.Result;
        });

        return (result);
    }


    /// <summary>
    /// Unlike GetTeamAsync, hands back the client's whole BaseResponse wrapper rather than only its
    /// Result.
    /// </summary>
    public virtual async Task<BaseResponse<List<Model.TSTeam>>>? GetTeamsAsync(List<string> teamIds, List<string> originatorSystems )
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamsAsync(teamIds, originatorSystems);
            return result;
        });

        return (result);
    }

    /// <summary>
    /// page and itemsPerPage go to the client untouched, and the full wrapper is returned just as
    /// in GetTeamsAsync.
    /// </summary>
    public virtual async Task<BaseResponse<List<Model.TSTeam>>>? GetMyTeamsAsync(int page,
        int itemsPerPage,
        List<string> originatorSystems
        )
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetMyTeamsAsync(page, itemsPerPage, originatorSystems);
            return result;
        });

        return (result);
    }


    [Obsolete("Use the Assignments Roles endpoint instead to know if the user is a Team admin")]
    public virtual async Task<IList<Model.TSTeam>?> GetMyAdminTeamsAsync(List<string> teamIds, List<string> originatorSystems)
    {
        // Same unwrapping as GetTeamAsync: a null client response gives a null list.
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.GetMyAdminTeamsAsync(teamIds, originatorSystems);
            return res?.Result;
        });

        return (result);
    }

    /// <summary>
    /// The query and paging values are forwarded to the client's SearchAsync; Result is unwrapped
    /// with a null check.
    /// </summary>
    public virtual async Task<IEnumerable<Model.TSTeam>>? SearchTeamsAsync(string q, int page, int perPage, List<string> originatorSystems)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.SearchAsync(q, page, perPage, originatorSystems);
            return res?.Result;
        });

        return (result);
    }

    public virtual async Task<TeamInfo>? GetTeamInfoAsync(string nginteamId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            // Result is read without a null check here, so a null client response throws inside
            // the lambda instead of yielding null; the same holds wherever res.Result or
            // result.Result appears below.
            var result = await api.GetTeamInfoAsync(nginteamId);
            return result.Result;
        });
    }

    public virtual async Task<List<TeamDetailsMenuItem>>? TeamDetailsMenuItemsAsync(string teamId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.TeamDetailsMenuItemsAsync(teamId);
            return result.Result;
        });
    }

    /// <summary>
    /// The client's list is returned as is, with no Result wrapper to unwrap; the stats and
    /// standings methods that follow work the same way.
    /// </summary>
    public virtual async Task<List<StatModules>>? GetStatModulesAsync(int sportId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.StatModulesAsync(sportId);
            return result;
        });
    }

    public virtual async Task<List<Standings>>? GetStandingsAsync(int subSeasonId, int teamInstanceId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            // Arguments are passed to the client's GetStandings in the same order they arrive.
            var result = await api.GetStandings(subSeasonId, teamInstanceId);
            return result;
        });
    }

    public virtual async Task<TeamStats> GetTeamStatsAsync(List<string> statModules, int teamIns, int subseasonId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            // statModules, teamIns and subseasonId are forwarded in that order;
            // GetPlayerStatsAsync below takes identical arguments but calls a different client
            // method.
            var result = await api.GetTeamStatsAsync(statModules, teamIns, subseasonId);
            return result;
        });
    }

    public virtual async Task<List<Stat>>? GetPlayerStatsAsync(List<string> statModules, int teamIns, int subseasonId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetPlayerStats(statModules, teamIns, subseasonId);
            return result;
        });
    }

    public virtual async Task<List<PlayerGameStats>>? GetPlayerGameStatsAsync(List<string> statModules, string playerId)
    {
        return await GetHttpRequestResultAsync(async () =>
        {
            // Player game stats are keyed by statModules and playerId only, with no season
            // argument.
            var result = await api.GetPlayerGameStatsAsync(statModules, playerId);
            return result;
        });
    }

    /// <summary>
    /// Creation and UpdateTeamInfoAsync share the CreateTeamRequest body; the update differs only
    /// by adding teamId.
    /// </summary>
    public virtual async Task<Model.TSTeam>? CreateTeamAsync(CreateTeamRequest request)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.CreateTeamAsync(request);
            return res.Result;
        });

        return (result);
    }

    public virtual async Task<Model.TSTeam>? UpdateTeamInfoAsync(CreateTeamRequest request, string teamId)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.UpdateTeamInfoAsync(request, teamId);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// Returns the unwrapped presign response from the client.
    /// </summary>
    public virtual async Task<AssetsPresignResponse>? PostAssetsPresignAsync(AssetsPresignRequest body)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.PostAssetsPresignAsync(body);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// The avatar update returns the team object the client reports back in Result.
    /// </summary>
    public virtual async Task<Model.TSTeam>? PutTeamAvatarImageAsync(string teamId, UpdateTeamAvatarImageRequest body)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.PutTeamAvatarImageAsync(teamId, body);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// Whatever the client returns is passed back as the TaskStatus without unwrapping.
    /// </summary>
    public virtual async Task<TaskStatus> DeleteTeamAsync(string teamId)
    {
        var resp = await GetHttpRequestResultAsync(async () => {
            var result = await api.DeleteTeamAsync(teamId);
            return result;
        });

        return resp;
    }

    /// <summary>
    /// The lambda keeps only IsSuccessStatusCode, so a response with a non-success status becomes
    /// false and its body and status code are discarded.
    /// </summary>
    public virtual async Task<bool> FavortieTeamAsync(string teamId, Model.FavoriteTeamRequest request)
    {
        var resp = await GetHttpRequestResultAsync(async () => {
            var result = await api.FavoriteTeamAsync(teamId, request);
            return result.IsSuccessStatusCode;
        });

        return resp;
    }

    /// <summary>
    /// Unlike FavortieTeamAsync, the raw HttpResponseMessage is returned, leaving the status check
    /// to the caller.
    /// </summary>
    public virtual async Task<HttpResponseMessage>? RemoveFavortieTeamAsync(string teamId)
    {
        var resp = await GetHttpRequestResultAsync(async () => {
            var result = await api.RemoveFavoriteTeam(teamId);
            return result;
        });

        return resp;
    }

    /// <summary>
    /// Opponents are unwrapped with a null check, so a null client response gives a null list.
    /// </summary>
    public virtual async Task<List<Model.TSTeam>>? GetOpponentsAsync(string teamId)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.GetOpponentsAsync(teamId);
            return res?.Result;
        });

        return (result);
    }

    public virtual async Task<Model.TSTeam>? CreateOpponentAsync(string teamId, string opponentName)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.CreateOpponentAsync(teamId, opponentName);
            return res?.Result;
        });

        return (result);
    }

    /// <summary>
    /// All six arguments reach the client in declaration order; direction, mailFolderName and
    /// orderBy are passed as given.
    /// </summary>
    public virtual async Task<List<TeamMessage>>? GetTeamMessagesAsync(int teamId, int page, int perPage, string direction, string mailFolderName, string orderBy)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.GetTeamMessagesAsync(teamId, page, perPage, direction, mailFolderName, orderBy);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// messageId identifies the message the body is applied to; the updated message comes back
    /// through Result.
    /// </summary>
    public virtual async Task<TeamMessage>? UpdateTeamMessageAsync(int messageId, UpdateTeamMessage body)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.UpdateTeamMessageAsync(messageId, body);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// limit and page go straight to the client, whose list is returned without unwrapping.
    /// </summary>
    public virtual async Task<List<TeamNewsArticle>>? GetTeamNewsArticlesAsync(string teamNginId, int limit, int page)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamNewsArticlesAsync(teamNginId, limit, page);
            return result;
        });

        return result;
    }

    /// <summary>
    /// The posted message returned by the client is unwrapped from Result.
    /// </summary>
    public virtual async Task<TeamMessage>? PostTeamMessageAsync(PostTeamMessage body)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.PostTeamMessageAsync(body);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// perPage is passed to the client but no page number is, so only what the client returns for
    /// that size comes back.
    /// </summary>
    public virtual async Task<List<SeasonedTeamMember>>? GetSeasonedTeamMembersAsync(int seasonId, int teamId, int perPage)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var res = await api.GetSeasonedTeamMembersAsync(seasonId, teamId, perPage);
            return res.Result;
        });

        return (result);
    }

    /// <summary>
    /// Photo and video galleries are both looked up by the objectId and objectType pair, and their
    /// contents by galleryId.
    /// </summary>
    public virtual async Task<List<TeamPhotoGallery>>? GetTeamPhotoGalleriesAsync(string objectId, string objectType)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamPhotoGalleriesAsync(objectId, objectType);
            return result;
        });

        return result;
    }

    public virtual async Task<List<TeamGalleryPhoto>>? GetTeamPhotoGalleryAsync(string galleryId)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamPhotoGalleryAsync(galleryId);
            return result;
        });

        return result;
    }

    public virtual async Task<List<TeamVideoGallery>>? GetTeamVideoGalleriesAsync(string objectId, string objectType)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamVideoGalleriesAsync(objectId, objectType);
            return result;
        });

        return result;
    }

    public virtual async Task<List<TeamGalleryVideo>>? GetTeamVideoGalleryAsync(string galleryId)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            var result = await api.GetTeamVideoGalleryAsync(galleryId);
            return result;
        });

        return result;
    }

    /// <summary>
    /// Not routed through GetHttpRequestResultAsync, so the client call's outcome, including any
    /// exception it throws, reaches the caller directly.
    /// </summary>
    public virtual async Task<AWSSignedUrl>? PostS3SignedUrlAsync(string s3Key)
    {
        var result = await api.PostS3SignedUrlAsync(s3Key);
        return result;
    }

    /// <summary>
    /// The request's runtime type picks the endpoint. A photo request posts to the photo endpoint,
    /// a video request to the video endpoint, and a body of neither type makes no request and
    /// yields null. Because of ??=, a body matching both checks only reaches the video call when
    /// the photo call returned null.
    /// </summary>
    public virtual async Task<TeamGalleryMedia>? PostGalleryMediaAsync(BaseGalleryMediaRequest body)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            TeamGalleryMedia? gallery = null;
            if (body is GalleryPhotoMediaRequest)
            {
                gallery ??= await api.PostGalleryPhotoAsync(body);
            }

            if (body is GalleryVideoMediaRequest)
            {
                gallery ??= await api.PostGalleryVideoAsync(body);
            }

            return gallery;
        });

        return result;
    }

    /// <summary>
    /// Same type dispatch as PostGalleryMediaAsync, with mediaId naming the item to update; a body
    /// of neither type makes no request and yields null.
    /// </summary>
    public virtual async Task<TeamGalleryMedia>? UpdateGalleryMediaAsync(BaseGalleryMediaRequest body, string mediaId)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            TeamGalleryMedia? gallery = null;

            if (body is GalleryPhotoMediaRequest)
            {
                gallery ??= await api.UpdateGalleryPhotoAsync(body, mediaId);
            }

            if (body is GalleryVideoMediaRequest)
            {
                gallery ??= await api.UpdateGalleryVideoAsync(body, mediaId);
            }

            return gallery;
        });

        return result;
    }

    /// <summary>
    /// The caller's isVideo flag, not the media id, chooses the endpoint: true deletes through the
    /// video call, anything else through the photo call.
    /// </summary>
    public virtual async Task<TaskStatus>? DeleteGalleryMediaItemAsync(string mediaId, bool isVideo)
    {
        var result = await GetHttpRequestResultAsync(async () =>
        {
            if (isVideo)
            {
                var resultVideo = await api.DeleteGalleryVideoAsync(mediaId);
                return resultVideo;
            }

            var resultPhoto = await api.DeleteGalleryPhotoAsync(mediaId);
            return resultPhoto;
        });

        return result;
    }
}

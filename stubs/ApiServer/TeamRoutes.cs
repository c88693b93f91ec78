/*
 * ApiServer routes for teams on the "api" host: teams (mine, admin, search, create, edit, delete),
 * favourites, opponents, menu items, team info, asset presigning, stats and standings, team
 * messages, players, news and photo/video galleries.
 */
using System.Text.Json.Nodes;

namespace LanvaNix.ApiServer;

public static class TeamRoutes
{
	public static bool IsAdmin(Store store, string userId, string teamId) =>
		store.Where("role_assignments", "userId", userId).Any(r => J.S(r, "teamId") == teamId && J.Eq(r, "roleName", "admin"));

	/// <summary>Team ids the user is tied to: admin roles, favourites and roster memberships of the user's personas.</summary>
	public static HashSet<string> TeamIdsOf(Store store, string userId)
	{
		var personaIds = store.Where("personas", "userId", userId).Select(p => J.S(p, "id")).ToHashSet();
		return store.Where("role_assignments", "userId", userId).Select(r => J.S(r, "teamId"))
			.Concat(store.Where("favorites", "userId", userId).Select(f => J.S(f, "teamId")))
			.Concat(store.All("roster_personas").Where(rp => personaIds.Contains(J.S(rp, "personaId"))).Select(rp => J.S(rp, "rosterId")))
			.ToHashSet();
	}

	/// <summary>A team as the signed-in user sees it: admin flag, roles ("admin", "roster member", "fan"), the user's roster personas on it (each as {"persona": ...}).</summary>
	public static JsonObject View(Store store, JsonObject team, string userId)
	{
		var copy = team.DeepClone().AsObject();
		var id = J.S(team, "id");
		var personaIds = store.Where("personas", "userId", userId).Select(p => J.S(p, "id")).ToHashSet();
		var mine = store.Where("roster_personas", "rosterId", id).Where(rp => personaIds.Contains(J.S(rp, "personaId"))).ToList();
		var admin = IsAdmin(store, userId, id);
		var favorite = store.Where("favorites", "userId", userId).Any(f => J.S(f, "teamId") == id);
		copy["isAdmin"] = admin;
		copy["isFavorite"] = favorite;
		copy["userTeamRoles"] = J.Arr(new[] { (admin, "admin"), (mine.Count > 0, "roster member"), (favorite, "fan") }.Where(r => r.Item1).Select(r => JsonValue.Create(r.Item2)));
		copy["triggerRosterPersonas"] = J.Arr(mine.Select(rp => (JsonNode)new JsonObject { ["persona"] = rp.DeepClone() }));
		// The app finds the team's stats, standings and news id among its extended attributes.
		if (J.S(team, "nginTeamId") is { } ngin)
			copy["extendedAttributes"] = J.Arr((J.Get(team, "extendedAttributes") as JsonArray ?? []).OfType<JsonObject>().Where(a => !J.Eq(a, "key", "ngin_team_id")).Append(new JsonObject { ["key"] = "ngin_team_id", ["value"] = ngin }));
		return copy;
	}

	/// <summary>The teams as the user sees them, kept to the originator_system(s) the query names, if any.</summary>
	private static IEnumerable<JsonNode> Views(Store store, IEnumerable<JsonObject> teams, HttpContext c)
	{
		var systems = J.QList(c, "originator_system").Concat(J.QList(c, "originator_systems")).ToList();
		return teams.Where(t => systems.Count == 0 || systems.Any(s => J.Eq(t, "originatorSystem", s))).Select(t => (JsonNode)View(store, t, J.UserId(c)));
	}

	/// <summary>The teams named by t_ids, or without t_ids the user's own.</summary>
	private static IEnumerable<JsonObject> ByIds(Store store, HttpContext c)
	{
		var ids = J.QList(c, "t_ids");
		var own = ids.Count == 0 ? TeamIdsOf(store, J.UserId(c)) : ids.ToHashSet();
		return store.All("teams").Where(t => own.Contains(J.S(t, "id")));
	}

	private static IResult WithTeam(Store store, string teamId, HttpContext c, bool adminOnly, Func<JsonObject, IResult> act)
	{
		var team = store.Find("teams", teamId);
		if (team is null) return J.Error(404, "team not found");
		return adminOnly && !IsAdmin(store, J.UserId(c), teamId) ? J.Error(403, "team admins only") : act(team);
	}

	private static IResult Deleted(Store store, string collection, string id)
	{
		var found = store.Remove(collection, store.Find(collection, id));
		return found ? J.Send(JsonValue.Create("ranToCompletion")) : J.Error(404, "not found");
	}

	public static void Map(RouteGroupBuilder g, Store store)
	{
		g.MapGet("/v3/teams/mine", (HttpContext c) =>
		{
			var ids = TeamIdsOf(store, J.UserId(c));
			return J.Paged(Views(store, store.All("teams").Where(t => ids.Contains(J.S(t, "id"))), c), c, 100);
		});

		g.MapGet("/v3/teams/mine/admin", (HttpContext c) =>
			J.WrapList(Views(store, ByIds(store, c).Where(t => IsAdmin(store, J.UserId(c), J.S(t, "id"))), c)));

		g.MapGet("/v3/teams/search", (HttpContext c) =>
		{
			var q = (J.Q(c, "q") ?? "").Trim();
			var found = store.All("teams").Where(t => J.S(t, "id") == q
				|| $"{J.S(t, "programPrimaryText")} {J.S(t, "orgName")} {J.S(t, "name")}".Contains(q, StringComparison.OrdinalIgnoreCase));
			return J.Paged(Views(store, found, c), c, 100);
		});

		g.MapGet("/v3/teams", (HttpContext c) => J.WrapList(Views(store, ByIds(store, c), c)));

		g.MapGet("/v3/teams/{id}", (string id, HttpContext c) => WithTeam(store, id, c, false, team =>
		{
			var view = View(store, team, J.UserId(c));
			if (J.Flag(J.Q(c, "with_opponents") ?? "true"))
				view["opponents"] = J.Arr(store.Where("opponents", "teamId", id));
			return J.Wrap(view);
		}));

		g.MapPost("/v3/teams", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			if (string.IsNullOrWhiteSpace(J.S(body, "name")))
				return J.Error(422, "name is required");
			var team = store.Add("teams", Store.Merge(new JsonObject(), body));
			var id = J.S(team, "id");
			team["originatorId"] = id;
			team["originatorSystem"] ??= "TeamService";
			team["originatorType"] ??= "independent_team";
			team["nginTeamId"] = J.Num(id);
			team["rosters"] = new JsonArray(new JsonObject { ["id"] = id });
			// A team made in the app is an organization of its own (its series carry the org's id).
			team["orgDetails"] ??= new JsonObject { ["id"] = store.Add("organizations", new JsonObject { ["name"] = J.S(team, "name") })["id"]!.DeepClone(), ["name"] = J.S(team, "name") };
			var userId = J.User(c)["id"]!.DeepClone();
			store.Add("role_assignments", new JsonObject { ["userId"] = userId, ["roleName"] = "admin", ["isAdmin"] = true, ["resourceType"] = "team", ["resourceId"] = J.Num(id), ["teamId"] = id });
			if (J.Flag(J.S(body, "addFavorites")))
				store.Add("favorites", new JsonObject { ["userId"] = userId.DeepClone(), ["teamId"] = id });
			return J.Wrap(View(store, team, J.UserId(c)));
		});

		g.MapPut("/v3/teams/{teamId}", async (string teamId, HttpContext c) =>
		{
			var body = await J.Body(c);
			return WithTeam(store, teamId, c, true, team =>
			{
				// An uploaded image's key (sent alone as value) becomes the team's logo.
				if (body.Count == 1 && J.S(body, "value") is { } key)
					team["logo"] = new JsonObject { ["imageUrls"] = ApiServerHost.ImageUrls(store, c, key) };
				else
					Store.Merge(team, body);
				return J.Wrap(View(store, team, J.UserId(c)));
			});
		});

		g.MapDelete("/v3/teams/{teamId}", (string teamId, HttpContext c) => WithTeam(store, teamId, c, true, team =>
		{
			store.RemoveAll("role_assignments", r => J.S(r, "teamId") == teamId);
			store.RemoveAll("favorites", f => J.S(f, "teamId") == teamId);
			return Deleted(store, "teams", teamId);
		}));

		g.MapPost("/v3/user_favorite_teams", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var teamId = J.Q(c, "t_id") ?? J.S(body, "originatorId");
			return WithTeam(store, teamId, c, false, team =>
			{
				var userId = J.UserId(c);
				var fav = store.Where("favorites", "userId", userId).FirstOrDefault(f => J.S(f, "teamId") == teamId)
					?? store.Add("favorites", Store.Merge(new JsonObject { ["userId"] = J.Num(userId) }, body));
				fav["teamId"] = teamId;
				return J.Send(fav, 201);
			});
		});

		g.MapDelete("/v3/user_favorite_teams/by_team_id/{teamId}", (string teamId, HttpContext c) =>
		{
			var removed = store.RemoveAll("favorites", f => J.S(f, "teamId") == teamId && J.S(f, "userId") == J.UserId(c));
			return removed > 0 ? Results.NoContent() : J.Error(404, "not a favourite");
		});

		g.MapGet("/v3/teams/{id}/opponents", (string id, HttpContext c) => WithTeam(store, id, c, false, _ => J.WrapList(store.Where("opponents", "teamId", id))));

		g.MapPost("/v3/teams/{id}/opponents", (string id, HttpContext c) => WithTeam(store, id, c, true, _ =>
			string.IsNullOrWhiteSpace(J.Q(c, "name")) ? J.Error(422, "name is required")
				: J.Wrap(store.Add("opponents", new JsonObject { ["name"] = J.Q(c, "name"), ["teamId"] = id }))));

		g.MapGet("/v3/teams/{teamId}/menu_items", (string teamId, HttpContext c) => WithTeam(store, teamId, c, false, team =>
		{
			var view = View(store, team, J.UserId(c));
			var fan = !J.Flag(J.S(view, "isAdmin")) && J.S(view, "triggerRosterPersonas") == "[]";
			var hide = fan && J.Flag(J.Q(c, "hide_for_fans") ?? "1");
			return J.WrapList(store.All("menu_items").Where(m => (J.S(m, "teamId") ?? teamId) == teamId && !(hide && J.Flag(J.S(m, "hideForFans")))));
		}));

		g.MapGet("/teams/{nginTeamId}", (string nginTeamId, HttpContext c) =>
		{
			var team = store.All("teams").FirstOrDefault(t => J.S(t, "nginTeamId") == nginTeamId || J.S(t, "originatorId") == nginTeamId);
			return J.OrNotFound(team, t => J.Wrap(new JsonObject
			{
				["id"] = J.Num(J.S(t, "id")),
				["name"] = J.S(t, "name"),
				["sportId"] = J.Get(t, "sportId")?.DeepClone() ?? J.Num(J.S(store.Where("sports", "key", J.S(t, "sport")).FirstOrDefault(), "id")),
				["seasons"] = J.Get(t, "seasons")?.DeepClone() ?? J.Arr(store.Where("seasons", "teamId", J.S(t, "id"))),
			}));
		});

		g.MapPost("/v3/assets/presign", async (HttpContext c) =>
		{
			var key = $"assets/{Guid.NewGuid():N}/{J.S(await J.Body(c), "fileName") ?? "upload"}";
			return J.Wrap(new JsonObject { ["key"] = key, ["signedUrl"] = ApiServerHost.FileUrl(c, key), ["url"] = ApiServerHost.FileUrl(c, key) });
		});

		g.MapPost("/s3_signed_url", (HttpContext c) => J.Send(new JsonObject { ["signedUrl"] = ApiServerHost.FileUrl(c, J.Q(c, "key") ?? Guid.NewGuid().ToString("N")) }));

		MapStats(g, store);
		MapMessages(g, store);
		MapGalleries(g, store);
	}

	/// <summary>Reference lists filtered by the query: stat modules, standings, stats, news (seed data).</summary>
	private static void MapStats(RouteGroupBuilder g, Store store)
	{
		IEnumerable<JsonObject> Filter(HttpContext c, string collection, params (string Query, string Field)[] keys) =>
			store.All(collection).Where(r => keys.All(k => J.Q(c, k.Query) is not { } v || J.S(r, k.Field) == v)
				&& (J.QList(c, "stat_module_ids[]") is not { Count: > 0 } mods || J.S(r, "statModuleId") is not { } module || mods.Contains(module)));

		g.MapGet("/stat_modules", (HttpContext c) => J.Send(J.Arr(Filter(c, "stat_modules", ("sport_id", "sportId")))));
		g.MapGet("/standings", (HttpContext c) => J.Send(J.Arr(Filter(c, "standings", ("subseason_id", "subseasonId")))));
		g.MapGet("/subseason_team_stats", (HttpContext c) => J.Send(Filter(c, "team_stats", ("team_id", "teamId"), ("subseason_id", "subseasonId")).FirstOrDefault()?.DeepClone() ?? new JsonObject()));
		g.MapGet("/subseason_player_stats", (HttpContext c) => J.Send(J.Arr(Filter(c, "player_stats", ("team_id", "teamId"), ("subseason_id", "subseasonId")))));
		g.MapGet("/game_player_stats", (HttpContext c) => J.Send(J.Arr(Filter(c, "game_player_stats", ("player_id", "playerId")))));
		g.MapGet("/news_articles", (HttpContext c) =>
		{
			var page = Math.Max(1, J.QInt(c, "page", 1));
			var limit = Math.Max(1, J.QInt(c, "limit", 20));
			var items = Filter(c, "news_articles", ("connections[team][]", "teamId")).OrderByDescending(a => J.Date(J.S(a, "newsDate")));
			return J.Send(J.Arr(items.Skip((page - 1) * limit).Take(limit)));
		});
		g.MapGet("/players", (HttpContext c) => J.Paged(store.Where("roster_personas", "rosterId", J.Q(c, "team_id")).Select(rp => (JsonNode)new JsonObject
		{
			["id"] = rp["id"]!.DeepClone(),
			["personaId"] = J.Num(J.S(rp, "personaId")),
			["firstName"] = J.S(rp, "firstName"),
			["lastName"] = J.S(rp, "lastName"),
			["name"] = J.S(rp, "name"),
			["rosterRole"] = J.S(rp, "rosterRole"),
		}), c, 100));
	}

	/// <summary>Team messages: one copy per mailbox (the sender's "sent", each recipient persona's "inbox", read by the persona's user).</summary>
	private static void MapMessages(RouteGroupBuilder g, Store store)
	{
		bool Owns(HttpContext c, JsonObject m) => J.S(m, "ownerUserId") == J.UserId(c)
			|| store.Where("personas", "userId", J.UserId(c)).Any(p => J.S(p, "id") == J.S(m, "ownerPersonaId"));

		g.MapGet("/team_messages", (HttpContext c) =>
		{
			var folder = J.Q(c, "mail_folder_name") ?? "inbox";
			var mine = store.All("team_messages").Where(m => Owns(c, m) && J.Eq(m, "teamId", J.Q(c, "team_id")) && J.Eq(m, "mailFolderName", folder));
			var sorted = (J.Q(c, "direction") ?? "desc").StartsWith("asc", StringComparison.OrdinalIgnoreCase)
				? mine.OrderBy(m => J.Date(J.S(m, "sentOn"))) : mine.OrderByDescending(m => J.Date(J.S(m, "sentOn")));
			return J.Paged(sorted, c, 15);
		});

		g.MapPut("/team_messages/{messageId}", async (string messageId, HttpContext c) =>
		{
			var message = store.Find("team_messages", messageId);
			if (message is null || !Owns(c, message))
				return J.Error(404, "message not found");
			return J.Wrap(Store.Merge(message, await J.Body(c)));
		});

		g.MapPost("/team_messages", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var me = J.User(c);
			var teamId = J.S(body, "teamId");
			var recipientPersonas = (J.Get(body, "recipients") as JsonArray ?? []).Select(r => store.Find("personas", J.Str(r))).Where(p => p is not null).ToList();
			var senderPersona = store.Where("personas", "userId", J.UserId(c)).FirstOrDefault();
			var message = J.Get(body, "message") as JsonObject ?? new JsonObject();
			JsonObject Copy(string ownerUserId, string ownerPersonaId, string folder) => store.Add("team_messages", Store.Merge(message.DeepClone().AsObject(), new JsonObject
			{
				["ownerUserId"] = ownerUserId is null ? null : J.Num(ownerUserId),
				["ownerPersonaId"] = ownerPersonaId is null ? null : J.Num(ownerPersonaId),
				["teamId"] = J.Num(teamId),
				["seasonId"] = J.Get(body, "seasonId")?.DeepClone(),
				["mailFolderName"] = folder,
				["read"] = folder == "sent",
				["sentOn"] = DateTime.UtcNow,
				["mode"] = "email",
				["fromUser"] = $"{J.S(me, "firstName")} {J.S(me, "lastName")}".Trim(),
				["originatorName"] = $"{J.S(me, "firstName")} {J.S(me, "lastName")}".Trim(),
				["fromPersonaIds"] = new JsonArray(senderPersona is null ? [] : [J.Num(J.S(senderPersona, "id"))]),
				["recipients"] = J.Arr(recipientPersonas.Select(p => (JsonNode)new JsonObject { ["personaId"] = p["id"]!.DeepClone(), ["name"] = $"{J.S(p, "firstName")} {J.S(p, "lastName")}".Trim() })),
			}));
			foreach (var persona in recipientPersonas.DistinctBy(p => J.S(p, "id")))
				Copy(null, J.S(persona, "id"), "inbox");
			return J.Wrap(Copy(J.UserId(c), null, "sent"));
		});
	}

	/// <summary>Galleries (seed or created) and their media, created, edited and deleted by clients.</summary>
	private static void MapGalleries(RouteGroupBuilder g, Store store)
	{
		foreach (var (galleries, media, galleryKey, route, inner) in new[] { ("photo_galleries", "gallery_photos", "photoGalleryId", "gallery_photos", "galleryPhoto"), ("video_galleries", "uploaded_videos", "videoGalleryId", "uploaded_videos", "uploadedVideo") })
		{
			var wrapped = media == "uploaded_videos";
			IResult Reply(JsonObject item) => J.Send(wrapped ? new JsonObject { ["uploadedVideo"] = item.DeepClone() } : item);
			// The media's fields come inside galleryPhoto / uploadedVideo; the app reads them on the item, its gallery id a number.
			JsonObject Fields(JsonObject body)
			{
				var fields = (J.Get(body, inner) as JsonObject ?? new JsonObject()).DeepClone().AsObject();
				foreach (var (key, value) in body.Where(kv => J.Norm(kv.Key) != J.Norm(inner)))
					fields[key] = key == galleryKey ? J.Num(J.Str(value)) : value?.DeepClone();
				return fields;
			}
			g.MapGet($"/{galleries}", (HttpContext c) => J.Send(J.Arr(store.Where(galleries, "objectId", J.Q(c, "object_id")).Where(x => J.Q(c, "object_type") is not { } t || J.Eq(x, "objectType", t)))));
			g.MapGet($"/{galleries}/{{galleryId}}", (string galleryId) => J.Send(J.Arr(store.Where(media, galleryKey, galleryId))));
			g.MapPost($"/{route}", async (HttpContext c) =>
			{
				var item = Store.Merge(new JsonObject { ["userName"] = $"{J.S(J.User(c), "firstName")} {J.S(J.User(c), "lastName")}".Trim() }, Fields(await J.Body(c)));
				if (J.Get(item, "galleryId") is { } gid && J.Get(item, galleryKey) is null)
					item[galleryKey] = gid.DeepClone();
				item["createdOn"] = DateTime.UtcNow;
				// The uploaded file, processed: its address with the extension of its type, as the photo's sizes or the video's link.
				if (store.Where("files", "key", J.S(item, "s3Key")).FirstOrDefault() is { } file)
				{
					var processed = file.DeepClone().AsObject();
					processed.Remove("id");
					processed["key"] = J.S(file, "key") + (J.S(file, "contentType") is "video/mp4" ? ".mp4" : J.S(file, "contentType") is "image/gif" ? ".gif" : ".jpg");
					var url = ApiServerHost.FileUrl(c, J.S(store.Add("files", processed), "key"));
					item[wrapped ? "links" : "thumbnails"] = wrapped ? new JsonArray(url) : new JsonObject { ["large"] = url, ["small"] = url };
					item["selfLocation"] = url;
				}
				return Reply(store.Add(media, item));
			});
			g.MapPut($"/{route}/{{mediaId}}", async (string mediaId, HttpContext c) =>
			{
				var item = store.Find(media, mediaId);
				return item is null ? J.Error(404, "media not found") : Reply(Store.Merge(item, Fields(await J.Body(c))));
			});
			g.MapDelete($"/{route}/{{mediaId}}", (string mediaId) => Deleted(store, media, mediaId));
		}
	}
}

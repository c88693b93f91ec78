/*
 * ApiServer routes for rosters and personas on the "api" host: team rosters, roster personas
 * (add, edit, delete, invitations and reminders), rostering-persona details, positions, sports,
 * personas and guardians (persona_listenees).
 */
using System.Text.Json.Nodes;

namespace LanvaNix.ApiServer;

public static class RosterRoutes
{
	private static string FullName(JsonObject o) => $"{J.S(o, "firstName")} {J.S(o, "lastName")}".Trim();

	private static JsonArray Listeners(Store store, string personaId) => J.Arr(store.Where("persona_listenees", "personaId", personaId));

	private static JsonObject PersonaView(Store store, JsonObject persona)
	{
		var copy = persona.DeepClone().AsObject();
		copy["firstLastName"] = FullName(persona);
		copy["personaListeners"] = Listeners(store, J.S(persona, "id"));
		// Its user (the account it belongs to) by name and primary email, as the household member's page shows the account's owner.
		if (store.Find("users", J.S(persona, "userId")) is { } user)
			copy["user"] = new JsonObject { ["id"] = user["id"]!.DeepClone(), ["uuid"] = J.S(user, "uuid"), ["firstLastName"] = FullName(user), ["emailAddresses"] = new JsonArray(new JsonObject { ["address"] = J.S(user, "email"), ["isPrimary"] = true }) };
		return copy;
	}

	/// <summary>The roster of a team: its id is the team's id, its members the roster personas naming it.</summary>
	private static JsonObject Roster(Store store, string teamId) => new()
	{
		["id"] = teamId,
		["teamId"] = teamId,
		["rosterPersonas"] = J.Arr(store.Where("roster_personas", "rosterId", teamId)),
	};

	private static string PrimaryEmail(JsonObject persona) =>
		(J.Get(persona, "emailAddresses") as JsonArray)?.OfType<JsonObject>().Select(e => J.S(e, "address")).FirstOrDefault();

	/// <summary>The persona behind a new roster member: the one named by personaId, the invited user's own persona, else a new one.</summary>
	private static JsonObject PersonaFor(Store store, JsonObject body, string firstName, string lastName)
	{
		if (store.Find("personas", J.S(body, "personaId")) is { } named)
			return named;
		var email = J.S(J.Get(body, "invitation") as JsonObject, "emailAddress");
		var user = email is null ? null : store.Where("users", "email", email).FirstOrDefault();
		return (user is null ? null : store.Where("personas", "userId", J.S(user, "id")).FirstOrDefault(p => J.Eq(p, "type", "self")))
			?? store.Add("personas", new JsonObject
			{
				["firstName"] = firstName,
				["lastName"] = lastName,
				["emailAddresses"] = new JsonArray(email is null ? [] : [new JsonObject { ["address"] = email, ["isPrimary"] = true }]),
			});
	}

	private static IResult Invitation(Store store, string id, JsonObject body, bool remind)
	{
		var member = store.Find("roster_personas", id);
		if (member is null) return J.Error(404, "roster persona not found");
		var invitation = member["invitation"] as JsonObject ?? new JsonObject();
		if (J.S(body, "emailAddress") is { } email)
			invitation["emailAddress"] = email;
		if (J.S(invitation, "emailAddress") is null) return J.Error(422, "no invitation address");
		invitation["status"] = "pending";
		invitation["sentCount"] = (int.TryParse(J.S(invitation, "sentCount"), out var n) ? n : 0) + 1;
		invitation["remindedAt"] = remind ? DateTime.UtcNow : invitation["remindedAt"]?.DeepClone();
		member["invitation"] = invitation;
		return J.Wrap(new JsonObject { ["emailAddress"] = J.S(invitation, "emailAddress") });
	}

	public static void Map(RouteGroupBuilder g, Store store)
	{
		g.MapGet("/v3/rosters/{id}/public", (string id) => J.OrNotFound(store.Find("teams", id), _ => J.Wrap(Roster(store, id))));

		g.MapGet("/rosters/show", (HttpContext c) => J.Send(new JsonObject
		{
			["teamInstanceId"] = J.Num(J.Q(c, "team_instance_id")),
			["rosterPlayers"] = J.Arr(store.Where("roster_personas", "rosterId", J.Q(c, "team_instance_id")).Where(rp => !J.Eq(rp, "rosterRole", "staff"))),
		}));

		g.MapPost("/v3/roster_personas", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var teamId = J.S(body, "rosterId");
			if (store.Find("teams", teamId) is null) return J.Error(404, "roster not found");
			var names = (J.S(body, "name") ?? "").Trim().Split(' ', 2);
			var firstName = J.S(body, "firstName") ?? names[0];
			var lastName = J.S(body, "lastName") ?? (names.Length > 1 ? names[1] : "");
			var persona = PersonaFor(store, body, firstName, lastName);
			var member = store.Add("roster_personas", Store.Merge(new JsonObject(), body));
			member["rosterId"] = teamId;
			member["team"] = new JsonObject { ["id"] = teamId };
			member["personaId"] = J.Num(J.S(persona, "id"));
			member["firstName"] = firstName;
			member["lastName"] = lastName;
			member["name"] = $"{firstName} {lastName}".Trim();
			var inv = member["invitation"] as JsonObject ?? new JsonObject();
			inv["status"] = persona["userId"] is null ? "pending" : "accepted";
			member["invitation"] = inv;
			return J.Wrap(member);
		});

		g.MapPut("/v3/roster_personas/{id}", async (string id, HttpContext c) =>
		{
			var member = store.Find("roster_personas", id);
			if (member is null) return J.Error(404, "roster persona not found");
			var body = await J.Body(c);
			// A changed name is split as on create; the invitation's fields change one by one, not the whole invitation.
			if (J.S(body, "name") is { } name)
				(body["firstName"], body["lastName"]) = (name.Trim().Split(' ', 2)[0], name.Trim().Split(' ', 2).ElementAtOrDefault(1) ?? "");
			if (body["invitation"] is JsonObject inv && member["invitation"] is JsonObject had)
				body["invitation"] = Store.Merge(had.DeepClone().AsObject(), inv);
			// An uploaded photo's key (sent as value) becomes the member's headshot.
			if (J.S(body, "value") is { } value && ApiServerHost.ImageUrls(store, c, value) is { } urls)
			{
				body.Remove("value");
				body["headshot"] = new JsonObject { ["imageUrls"] = urls };
			}
			return J.Wrap(Store.Merge(member, body));
		});

		g.MapDelete("/v3/roster_personas/{id}", (string id) =>
		{
			var member = store.Find("roster_personas", id);
			store.Remove("roster_personas", member);
			return J.OrNotFound(member, m => J.Wrap(Roster(store, J.S(m, "rosterId"))));
		});

		g.MapPost("/v3/roster_personas/{id}/invitations", async (string id, HttpContext c) => Invitation(store, id, await J.Body(c), false));
		g.MapPut("/v3/roster_personas/{id}/invitations", async (string id, HttpContext c) => Invitation(store, id, await J.Body(c), false));
		g.MapPut("/v3/roster_personas/{id}/invitations/remind", (string id) => Invitation(store, id, new JsonObject(), true));

		g.MapGet("/ngin/v2/rostering_personas/{id}", (string id) => J.OrNotFound(store.Find("personas", id), persona =>
		{
			var listeners = store.Where("persona_listenees", "personaId", id).ToList();
			// A household member (type other) is owned by its account's own persona; any other persona owns itself.
			var owner = (J.Eq(persona, "type", "other") ? store.Where("personas", "userId", J.S(persona, "userId")).FirstOrDefault(p => J.Eq(p, "type", "self")) : null) ?? persona;
			return J.Wrap(new JsonObject
			{
				["id"] = persona["id"]!.DeepClone(),
				["ownerPersonaId"] = owner["id"]!.DeepClone(),
				["ownerFullName"] = FullName(owner),
				["ownerPrimaryEmail"] = PrimaryEmail(owner),
				["ownerPhoneNumbers"] = J.Get(owner, "phoneNumbers")?.DeepClone() ?? new JsonArray(),
				["ownerProfileImages"] = J.Get(owner, "profileImages")?.DeepClone() ?? new JsonArray(),
				["showContactInformation"] = true,
				["guardians"] = J.Arr(listeners.Where(l => J.Eq(l, "status", "active")).Select(l => (JsonNode)new JsonObject
				{
					["primaryEmail"] = J.S(l, "listeneeEmailAddress"),
					["fullName"] = J.S(J.Get(l, "user") as JsonObject, "firstLastName"),
					["phoneNumbers"] = J.Get(J.Get(l, "user") as JsonObject, "phoneNumbers")?.DeepClone() ?? new JsonArray(),
					["profileImages"] = new JsonArray(),
					["showContactInformation"] = true,
				})),
				["pendingGuardians"] = J.Arr(listeners.Where(l => J.Eq(l, "status", "pending")).Select(l => (JsonNode)new JsonObject
				{
					["primaryEmail"] = J.S(l, "listeneeEmailAddress"),
					["personaListenerId"] = l["id"]!.DeepClone(),
				})),
			});
		}));

		g.MapGet("/positions", (HttpContext c) => J.WrapList(store.Where("positions", "sportId", J.Q(c, "sport_id"))));
		g.MapGet("/sports", () => J.Send(J.Arr(store.All("sports"))));
		g.MapGet("/time_zones", () => J.WrapList(CalendarRoutes.TimeZones(store)));

		MapPersonas(g, store);
	}

	private static void MapPersonas(RouteGroupBuilder g, Store store)
	{
		g.MapGet("/personas/mine", (HttpContext c) => J.WrapList(store.Where("personas", "userId", J.UserId(c))
			.Where(p => J.Q(c, "type") is not { } type || J.Eq(p, "type", type)).Select(p => PersonaView(store, p))));
		g.MapGet("/personas/{id}", (string id) => J.OrNotFound(store.Find("personas", id), p => J.Wrap(PersonaView(store, p))));
		g.MapGet("/users/{id}/personas", (string id, HttpContext c) => J.WrapList(store.Where("personas", "userId", id)
			.Concat(J.Q(c, "include_listeners") != "1" ? [] : store.All("persona_listenees").Where(l => J.Eq(l, "status", "active") && J.S(J.Get(l, "user") as JsonObject, "id") == id)
				.Select(l => store.Find("personas", J.S(l, "personaId"))).OfType<JsonObject>().Distinct())
			.Select(p => PersonaView(store, p))));

		g.MapPut("/user_personas/{id}", async (string id, HttpContext c) =>
		{
			var persona = store.Find("personas", id);
			if (persona is null) return J.Error(404, "persona not found");
			var body = await J.Body(c);
			body.Remove("personaListeners");
			if (body["profileImageRequest"] is JsonObject image && J.S(image, "data") is { } data)
			{
				// The image is kept as a file and shown as the persona's profile image.
				var key = $"personas/{id}/{J.S(image, "fileName")}";
				ApiServerHost.KeepFile(store, key, J.S(image, "fileType"), data);
				body.Remove("profileImageRequest");
				body["profileImages"] = new JsonArray(new JsonObject { ["imageType"] = "crop", ["url"] = ApiServerHost.FileUrl(c, key) });
			}
			// Rows sent with destroy = 1 are removed.
			foreach (var rows in new[] { "emailAddresses", "phoneNumbers" }.Select(k => body[k] as JsonArray).OfType<JsonArray>())
				foreach (var row in rows.OfType<JsonObject>().Where(r => J.S(r, "destroy") == "1").ToList())
					rows.Remove(row);
			return J.Wrap(PersonaView(store, Store.Merge(persona, body)));
		});

		g.MapPost("/persona_listenees", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var personaId = J.S(body, "personaId") ?? J.S(store.Find("roster_personas", J.S(body, "rosterPersonaId")), "personaId");
			var email = J.S(body, "email") ?? J.S(body, "emailAddress");
			if (store.Find("personas", personaId) is null || string.IsNullOrWhiteSpace(email))
				return J.Error(422, "persona and email are required");
			var guardian = store.Where("users", "email", email).FirstOrDefault();
			return J.Wrap(store.Add("persona_listenees", new JsonObject
			{
				["personaId"] = J.Num(personaId),
				["listeneeEmailAddress"] = email,
				["emailAddress"] = new JsonObject { ["address"] = email },
				["status"] = guardian is null ? "pending" : "active",
				["user"] = guardian is null ? null : new JsonObject { ["id"] = guardian["id"]!.DeepClone(), ["firstLastName"] = FullName(guardian), ["emailAddresses"] = new JsonArray(new JsonObject { ["address"] = email, ["isPrimary"] = true }) },
				["invitesSent"] = 1,
			}));
		});

		g.MapDelete("/persona_listenees/{id}", (string id) =>
		{
			var listener = store.Find("persona_listenees", id);
			return store.Remove("persona_listenees", listener) ? J.Wrap(new JsonObject()) : J.Error(404, "not found");
		});

		g.MapPut("/persona_listenees/{id}/resend_invite", (string id) => J.OrNotFound(store.Find("persona_listenees", id), listener =>
		{
			listener["invitesSent"] = (int.TryParse(J.S(listener, "invitesSent"), out var n) ? n : 0) + 1;
			return J.OrNotFound(store.Find("personas", J.S(listener, "personaId")), p => J.Wrap(PersonaView(store, p)));
		}));
	}
}

/*
 * Stand-in for the app's REST backend, which can't be had here: the user/OAuth service, the team
 * platform API (teams, rosters, calendar, personas), the boss service (sports), the venue service,
 * the Google Places calls and the calendar feed, each under its own path prefix (/user, /api,
 * /boss-service, /venue-service, /google, /ical) of one ASP.NET Core minimal API. Everything lives in
 * memory and comes from what clients send, or from a JSON seed file of reference data:
 *   dotnet run --project stubs/ApiServer -- --urls http://127.0.0.1:5080 [--seed stubs/ApiServer/seed.example.json]
 * The app is pointed at it by LANVANIX_SERVER=http://127.0.0.1:5080 (see src/Services/ServerRoot.cs).
 */
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace LanvaNix.ApiServer;

public static class ApiServerHost
{
	/// <summary>Paths that need no Bearer token: the token grant, the auth-key calls, Google (key in the query) and presigned files.</summary>
	private static readonly string[] OpenPaths = ["/user/oauth/token", "/user/users.json", "/user/users/status", "/user/magic_links", "/user/account/", "/google/", "/files/", "/ical/"];

	public static void Main(string[] args) => Build(args).Run();

	/// <summary>Builds the server from command-line style args (--urls, --seed); its Store is in app.Services.</summary>
	public static WebApplication Build(string[] args)
	{
		var builder = WebApplication.CreateBuilder(args);
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		var store = new Store();
		var seed = builder.Configuration["seed"];
		if (!string.IsNullOrEmpty(seed))
			store.Seed(seed);
		builder.Services.AddSingleton(store);

		var app = builder.Build();
		var gate = new SemaphoreSlim(1, 1);
		app.Use(async (ctx, next) =>
		{
			await gate.WaitAsync();
			try
			{
				if (Authorize(ctx, store))
					await next();
				else
					await J.Error(401, "invalid or missing access token").ExecuteAsync(ctx);
			}
			finally
			{
				gate.Release();
			}
		});

		MapUsers(app.MapGroup("/user"), store);
		TeamRoutes.Map(app.MapGroup("/api"), store);
		RosterRoutes.Map(app.MapGroup("/api"), store);
		CalendarRoutes.Map(app.MapGroup("/api"), store);
		CalendarRoutes.MapFeed(app, store);
		MapReference(app, store);
		return app;
	}

	private static bool Authorize(HttpContext ctx, Store store)
	{
		var path = ctx.Request.Path.Value ?? "";
		if (OpenPaths.Any(p => path.StartsWith(p, StringComparison.OrdinalIgnoreCase)))
			return true;
		var header = ctx.Request.Headers.Authorization.ToString();
		if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
			return false;
		var token = store.Where("tokens", "accessToken", header[7..].Trim()).FirstOrDefault();
		if (token is null || J.Date(J.S(token, "expiresAt")) < DateTime.UtcNow)
			return false;
		ctx.Items["user"] = store.Find("users", J.S(token, "userId"));
		return ctx.Items["user"] is not null;
	}

	private static string NewToken() => Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();

	private static JsonObject PublicUser(JsonObject user)
	{
		var copy = user.DeepClone().AsObject();
		copy.Remove("password");
		return copy;
	}

	/// <summary>Issues an access/refresh token pair for the user (both spellings of the OAuth fields).</summary>
	private static IResult Issue(Store store, JsonObject user)
	{
		var token = store.Add("tokens", new JsonObject
		{
			["accessToken"] = NewToken(),
			["refreshToken"] = NewToken(),
			["userId"] = user["id"]!.DeepClone(),
			["expiresAt"] = DateTime.UtcNow.AddHours(2),
		});
		return J.Send(new JsonObject
		{
			["accessToken"] = token["accessToken"]!.DeepClone(),
			["refreshToken"] = token["refreshToken"]!.DeepClone(),
			["access_token"] = token["accessToken"]!.DeepClone(),
			["refresh_token"] = token["refreshToken"]!.DeepClone(),
			["tokenType"] = "Bearer",
			["expiresIn"] = 7200,
			["createdAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
			["userId"] = user["id"]!.DeepClone(),
		});
	}

	/// <summary>Marks a one-time token record used and returns its user, or null.</summary>
	private static JsonObject Redeem(Store store, string collection, IEnumerable<string> candidates)
	{
		var record = store.All(collection).FirstOrDefault(r => !J.Flag(J.S(r, "used")) && candidates.Contains(J.S(r, "token")));
		if (record is null) return null;
		record["used"] = true;
		return store.Find("users", J.S(record, "userId"));
	}

	private static IEnumerable<string> StringValues(JsonObject body) =>
		body.Select(kv => kv.Value).Concat(body.Select(kv => kv.Value).OfType<JsonObject>().SelectMany(o => o.Select(kv => kv.Value)))
			.OfType<JsonValue>().Select(J.Str);

	private static JsonObject UserByEmail(Store store, string email) => email is null ? null : store.Where("users", "email", email.Trim()).FirstOrDefault();

	private static string Mask(string email)
	{
		var at = email.IndexOf('@');
		return at <= 1 ? email : email[0] + new string('*', at - 1) + email[at..];
	}

	private static void MapUsers(RouteGroupBuilder g, Store store)
	{
		g.MapPost("/oauth/token", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var grant = J.Norm(J.S(body, "grantType") ?? "");
			JsonObject user = null;
			if (grant == "refreshtoken" || J.S(body, "refreshToken") is not null)
			{
				var old = store.Where("tokens", "refreshToken", J.S(body, "refreshToken")).FirstOrDefault();
				store.Remove("tokens", old);
				user = old is null ? null : store.Find("users", J.S(old, "userId"));
			}
			else if (J.S(body, "password") is { } password)
			{
				user = UserByEmail(store, J.S(body, "username") ?? J.S(body, "email"));
				user = user is not null && J.S(user, "password") == password ? user : null;
			}
			else if (J.S(body, "deviceToken") is { Length: > 0 } device)
				user = store.Where("tokens", "userId", J.S(body, "userId")).Any(t => J.S(t, "refreshToken") == device || J.S(t, "accessToken") == device)
					? store.Find("users", J.S(body, "userId")) : null;
			else
				user = Redeem(store, "magic_links", StringValues(body));
			return user is null ? J.Send(new JsonObject { ["error"] = "invalid_grant" }, 401) : Issue(store, user);
		});

		g.MapPost("/users.json", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var form = J.Get(body, "user") as JsonObject ?? body;
			var email = J.S(form, "email");
			if (string.IsNullOrWhiteSpace(email) || string.IsNullOrEmpty(J.S(form, "password")))
				return J.Error(422, "email and password are required");
			if (UserByEmail(store, email) is not null)
				return J.Error(422, "email has already been taken");
			var user = store.Add("users", new JsonObject
			{
				["uuid"] = Guid.NewGuid().ToString(),
				["email"] = email.Trim(),
				["password"] = J.S(form, "password"),
				["firstName"] = J.S(form, "firstName"),
				["lastName"] = J.S(form, "lastName"),
				["dateOfBirth"] = J.S(form, "dateOfBirth"),
				["emailValidated"] = false,
			});
			store.Add("personas", new JsonObject
			{
				["userId"] = user["id"]!.DeepClone(),
				["user"] = new JsonObject { ["id"] = user["id"]!.DeepClone(), ["uuid"] = user["uuid"]!.DeepClone() },
				["type"] = "self",
				["firstName"] = user["firstName"]?.DeepClone(),
				["lastName"] = user["lastName"]?.DeepClone(),
				["dateOfBirth"] = user["dateOfBirth"]?.DeepClone(),
				["emailAddresses"] = new JsonArray(new JsonObject { ["address"] = email.Trim(), ["isPrimary"] = true }),
			});
			store.Add("activations", new JsonObject { ["token"] = NewToken(), ["userId"] = user["id"]!.DeepClone() });
			var created = PublicUser(user);
			created["user"] = PublicUser(user);
			return J.Send(created, 201);
		});

		g.MapGet("/users/status", (HttpContext c) => J.OrNotFound(UserByEmail(store, J.Q(c, "email")), user => J.Send(new JsonObject
		{
			["emailIsPrimary"] = true,
			["maskedPrimaryEmail"] = Mask(J.S(user, "email")),
			["emailIsValidated"] = J.Flag(J.S(user, "emailValidated")),
		})));

		g.MapPost("/magic_links", (HttpContext c) => J.OrNotFound(UserByEmail(store, J.Q(c, "email")), user =>
		{
			store.Add("magic_links", new JsonObject { ["token"] = NewToken(), ["userId"] = user["id"]!.DeepClone() });
			return J.Send(new JsonObject { ["status"] = "sent" }, 201);
		}));

		g.MapGet("/account/mobile_activate/{token}", (string token) =>
		{
			var user = Redeem(store, "activations", [token]);
			if (user is null)
				return J.Error(404, "unknown activation token");
			user["emailValidated"] = true;
			return Issue(store, user);
		});

		g.MapGet("/oauth/me", (HttpContext c) =>
		{
			var me = PublicUser(J.User(c));
			me["user"] = PublicUser(J.User(c));
			return J.Send(me);
		});

		g.MapPost("/firebase/auth", (HttpContext c) =>
		{
			var user = J.User(c);
			string Part(JsonObject o) => Convert.ToBase64String(Encoding.UTF8.GetBytes(o.ToJsonString())).TrimEnd('=').Replace('+', '-').Replace('/', '_');
			var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			var jwt = Part(new JsonObject { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Part(new JsonObject
			{
				["uid"] = J.S(user, "uuid"),
				["userId"] = user["id"]!.DeepClone(),
				["iat"] = now,
				["exp"] = now + 3600,
			}) + ".";
			return J.Send(new JsonObject { ["token"] = jwt });
		});

		g.MapGet("/users/{userId}/role_assignments", (string userId) => J.WrapList(store.Where("role_assignments", "userId", userId)));

		g.MapGet("/user_preferences", (HttpContext c) => J.WrapList(store.Where("user_preferences", "userId", J.UserId(c))));

		g.MapPut("/user_preferences", async (HttpContext c) =>
		{
			var body = await J.Body(c);
			var mine = store.Where("user_preferences", "userId", J.UserId(c));
			var pref = mine.FirstOrDefault(p => J.S(p, "key") == J.S(body, "key") && J.S(p, "name") == J.S(body, "name"))
				?? store.Add("user_preferences", new JsonObject { ["userId"] = J.User(c)["id"]!.DeepClone() });
			return J.Send(Store.Merge(pref, body));
		});
	}

	/// <summary>Reference data the app only reads (boss-service sports, venues, Google Places) and presigned files.</summary>
	private static void MapReference(WebApplication app, Store store)
	{
		app.MapGet("/boss-service/sports", () => J.WrapList(store.All("sports")));
		app.MapGet("/venue-service/venues", (HttpContext c) => J.WrapList(store.Where("venues", "orgId", J.Q(c, "org_id"))));
		app.MapGet("/venue-service/subvenues", (HttpContext c) => J.WrapList(store.Where("subvenues", "venueId", J.Q(c, "venue_id"))));

		// Matches the seeded places by a case-insensitive substring of name plus address and reads
		// only the input parameter, so the key and any other parameter are ignored; Google's
		// Places autocomplete checks the key and sends its fields in snake_case (place_id,
		// structured_formatting, main_text), where this stub sends camelCase.
		app.MapGet("/google/maps/api/place/autocomplete/json", (HttpContext c) =>
		{
			var input = J.Q(c, "input") ?? "";
			var found = store.All("places").Where(p => $"{J.S(p, "name")} {J.S(p, "formattedAddress")}".Contains(input, StringComparison.OrdinalIgnoreCase))
				.Select(p => (JsonNode)new JsonObject
				{
					["placeId"] = J.S(p, "placeId"),
					["description"] = $"{J.S(p, "name")}, {J.S(p, "formattedAddress")}",
					["structuredFormatting"] = new JsonObject { ["mainText"] = J.S(p, "name"), ["secondaryText"] = J.S(p, "formattedAddress") },
				}).ToList();
			return J.Send(new JsonObject { ["status"] = found.Count > 0 ? "OK" : "ZERO_RESULTS", ["predictions"] = J.Arr(found) });
		});

		// Looks the place up by place_id among the seeded places and sends that seeded record as
		// the result, reading no key; Google's Place Details checks the key and sends its fields
		// in snake_case, which this stub does not.
		app.MapGet("/google/maps/api/place/details/json", (HttpContext c) =>
		{
			var place = store.Where("places", "placeId", J.Q(c, "place_id")).FirstOrDefault();
			return J.Send(new JsonObject { ["status"] = place is null ? "NOT_FOUND" : "OK", ["result"] = place?.DeepClone() });
		});

		// Any PUT under /files/ is kept, because FileUrl builds a plain address with no signature
		// or expiry to check; a presigned storage URL is refused once its signature fails to match
		// or its time runs out.
		app.MapPut("/files/{**key}", async (string key, HttpContext c) =>
		{
			using var data = new MemoryStream();
			await c.Request.Body.CopyToAsync(data);
			KeepFile(store, key, c.Request.ContentType ?? "application/octet-stream", Convert.ToBase64String(data.ToArray()));
			return Results.Ok();
		});

		app.MapDelete("/files/{**key}", (string key) => store.RemoveAll("files", f => J.S(f, "key") == key) > 0 ? Results.Ok() : Results.NotFound());

		app.MapGet("/files/{**key}", (string key) =>
		{
			var file = store.Where("files", "key", key).FirstOrDefault();
			return file is null ? Results.NotFound() : Results.Bytes(Convert.FromBase64String(J.S(file, "data")), J.S(file, "contentType"));
		});
	}

	/// <summary>Keeps a file (its bytes in base64) under its key, in place of one kept there before.</summary>
	public static void KeepFile(Store store, string key, string contentType, string data)
	{
		store.RemoveAll("files", f => J.S(f, "key") == key);
		store.Add("files", new JsonObject { ["key"] = key, ["contentType"] = contentType, ["data"] = data });
	}

	/// <summary>The address a client can PUT a file to and read it back from.</summary>
	public static string FileUrl(HttpContext c, string key) => $"{c.Request.Scheme}://{c.Request.Host}/files/{key}";

	/// <summary>An uploaded image's sizes (a headshot's, a logo's), all the address its file is served from; null when no file is kept under the key (sent with its slashes escaped).</summary>
	public static JsonObject ImageUrls(Store store, HttpContext c, string key)
	{
		if (store.Where("files", "key", Uri.UnescapeDataString(key)).FirstOrDefault() is not { } file)
			return null;
		var url = FileUrl(c, J.S(file, "key"));
		return new JsonObject { ["large"] = url, ["largeSquare"] = url, ["medium"] = url, ["small"] = url, ["thumb"] = url };
	}
}

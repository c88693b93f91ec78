/*
 * The ApiServer's memory: named collections of JSON records with numeric ids, optionally filled from
 * a seed file, and the small JSON/HTTP helpers every route shares.
 */
using System.Text.Json;
using System.Text.Json.Nodes;

namespace LanvaNix.ApiServer;

public sealed class Store
{
	/// <summary>Collections whose ids the app reads as strings; every other collection emits numbers.</summary>
	public static readonly HashSet<string> StringIds = ["teams", "opponents", "roster_personas", "events", "event_series", "rsvps"];

	private readonly Dictionary<string, List<JsonObject>> sets = new();
	private int nextId;

	public List<JsonObject> All(string collection)
	{
		lock (sets)
		{
			if (!sets.TryGetValue(collection, out var list))
				sets[collection] = list = new List<JsonObject>();
			return list;
		}
	}

	public JsonObject Add(string collection, JsonObject record)
	{
		lock (sets)
		{
			if (record["id"] is null)
			{
				var id = ++nextId;
				record["id"] = StringIds.Contains(collection) ? JsonValue.Create(id.ToString()) : JsonValue.Create(id);
			}
			else if (int.TryParse(J.Str(record["id"]), out var given))
				nextId = Math.Max(nextId, given);
			record["createdAt"] ??= DateTime.UtcNow;
			All(collection).Add(record);
			return record;
		}
	}

	// Reads and writes take one lock, and filters hand back a snapshot, so a test's reads and seeds can run beside the server's requests.
	public JsonObject Find(string collection, string id)
	{
		lock (sets)
			return id is null ? null : All(collection).FirstOrDefault(r => J.Str(r["id"]) == id);
	}

	public IEnumerable<JsonObject> Where(string collection, string key, string value)
	{
		lock (sets)
			return All(collection).Where(r => J.Eq(r, key, value)).ToList();
	}

	public static JsonObject Merge(JsonObject target, JsonObject changes)
	{
		foreach (var (key, value) in changes.ToList())
			if (key != "id")
				target[key] = value?.DeepClone();
		target["updatedAt"] = DateTime.UtcNow;
		return target;
	}

	public bool Remove(string collection, JsonObject record)
	{
		lock (sets)
			return record is not null && All(collection).Remove(record);
	}

	public int RemoveAll(string collection, Predicate<JsonObject> match)
	{
		lock (sets)
			return All(collection).RemoveAll(match);
	}

	/// <summary>Loads a seed file: one JSON object whose properties are collection names holding arrays of records.</summary>
	public void Seed(string path)
	{
		var root = JsonNode.Parse(File.ReadAllText(path))!.AsObject();
		foreach (var (collection, items) in root)
			foreach (var item in items!.AsArray())
				Add(collection, item!.DeepClone().AsObject());
	}
}

/// <summary>JSON and request helpers shared by every route.</summary>
public static class J
{
	public static string Norm(string key) => key.Replace("_", "").Replace("-", "").ToLowerInvariant();

	/// <summary>A member by name, matching camelCase, PascalCase or snake_case spellings alike.</summary>
	public static JsonNode Get(JsonObject o, string key)
	{
		if (o is null) return null;
		var wanted = Norm(key);
		return o.FirstOrDefault(kv => Norm(kv.Key) == wanted).Value;
	}

	public static string Str(JsonNode n) => n switch
	{
		null => null,
		JsonValue v when v.TryGetValue<string>(out var s) => s,
		JsonValue v when v.GetValueKind() == JsonValueKind.String => JsonSerializer.Deserialize<string>(v.ToJsonString()),
		_ => n.ToJsonString(),
	};

	public static string S(JsonObject o, string key) => Str(Get(o, key));

	public static bool Eq(JsonObject o, string key, string value) => string.Equals(S(o, key), value, StringComparison.OrdinalIgnoreCase);

	public static bool Flag(string value) => value is "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);

	public static JsonNode Num(string id) => int.TryParse(id, out var n) ? JsonValue.Create(n) : JsonValue.Create(id);

	public static JsonArray Arr(IEnumerable<JsonNode> items) => new(items.Select(i => i?.DeepClone()).ToArray());

	public static DateTime? Date(string value) => DateTime.TryParse(value, null, System.Globalization.DateTimeStyles.AdjustToUniversal | System.Globalization.DateTimeStyles.AssumeUniversal, out var d) ? d : null;

	public static string Q(HttpContext c, string name)
	{
		var v = c.Request.Query[name].ToString();
		return string.IsNullOrEmpty(v) ? null : v;
	}

	public static List<string> QList(HttpContext c, string name) =>
		c.Request.Query[name].SelectMany(v => (v ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries)).ToList();

	public static int QInt(HttpContext c, string name, int fallback) => int.TryParse(Q(c, name), out var n) ? n : fallback;

	public static async Task<JsonObject> Body(HttpContext c)
	{
		using var reader = new StreamReader(c.Request.Body);
		var text = await reader.ReadToEndAsync();
		return string.IsNullOrWhiteSpace(text) ? new JsonObject() : JsonNode.Parse(text) as JsonObject ?? new JsonObject();
	}

	public static JsonObject User(HttpContext c) => c.Items["user"] as JsonObject;

	public static string UserId(HttpContext c) => Str(User(c)?["id"]);

	public static IResult Send(JsonNode n, int status = 200) => Results.Text(DropNulls(n?.DeepClone())?.ToJsonString() ?? "{}", "application/json", statusCode: status);

	/// <summary>Leaves null members out, as the app's serializer does.</summary>
	private static JsonNode DropNulls(JsonNode n)
	{
		if (n is JsonObject o)
			foreach (var key in o.Where(kv => kv.Value is null).Select(kv => kv.Key).ToList())
				o.Remove(key);
		foreach (var child in n is JsonObject obj ? obj.Select(kv => kv.Value) : n as JsonArray ?? Enumerable.Empty<JsonNode>())
			DropNulls(child);
		return n;
	}

	public static IResult Error(int status, string message) => Send(new JsonObject { ["error"] = message, ["message"] = message }, status);

	/// <summary>The BaseResponse envelope: {"result": ...}.</summary>
	public static IResult Wrap(JsonNode result) => Send(new JsonObject { ["result"] = result?.DeepClone() });

	public static IResult WrapList(IEnumerable<JsonNode> items) => Send(new JsonObject { ["result"] = Arr(items) });

	public static IResult OrNotFound(JsonObject record, Func<JsonObject, IResult> send) => record is null ? Error(404, "not found") : send(record);

	/// <summary>page (from 1) and per_page from the query; {"result": [...], "metadata": {"pagination": {...}}}.</summary>
	public static IResult Paged(IEnumerable<JsonNode> items, HttpContext c, int perPageDefault)
	{
		var all = items.ToList();
		var page = Math.Max(1, QInt(c, "page", 1));
		var perPage = Math.Max(1, QInt(c, "per_page", perPageDefault));
		var totalPages = (all.Count + perPage - 1) / perPage;
		return Send(new JsonObject
		{
			["result"] = Arr(all.Skip((page - 1) * perPage).Take(perPage)),
			["metadata"] = new JsonObject
			{
				["pagination"] = new JsonObject
				{
					["currentPage"] = page,
					["perPage"] = perPage,
					["totalCount"] = all.Count,
					["totalPages"] = totalPages,
					["firstPage"] = page == 1,
					["lastPage"] = page >= totalPages,
				},
			},
		});
	}

	public static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web);
}

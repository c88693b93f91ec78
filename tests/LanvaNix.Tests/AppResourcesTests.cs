/*
 * Guards the string resources in three ways. Every string property of the generated accessor class
 * must yield text. The Spanish set must match the neutral set key for key, with the same
 * placeholders. Every string.Format call in the source tree whose format comes from a resource
 * must pass exactly as many arguments as the string has placeholders. The last check scans .cs
 * files as plain text with regular expressions and uses SplitArguments to cut each call's argument
 * list, so it sees only calls written in the shapes its patterns recognise.
 */
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;

namespace LanvaNix.Tests;

public class AppResourcesTests
{
	[Fact]
	public void Every_string_the_Designer_names_reads_back_non_empty()
	{
		var properties = typeof(AppResources)
			.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
			.Where(p => p.PropertyType == typeof(string))
			.ToList();

		// The lower bound keeps the test from passing when reflection finds nothing, because an
		// empty list would also satisfy Assert.Empty.
		Assert.True(properties.Count > 400);
		var empty = properties.Where(p => string.IsNullOrWhiteSpace((string)p.GetValue(null))).Select(p => p.Name).ToList();
		Assert.Empty(empty);
	}

	[Fact]
	public void The_localization_manager_reads_the_same_strings()
	{
		// The same key is read through both paths, then compared with a known English value, so
		// two matching nulls cannot pass.
		Assert.Equal(AppResources.ActivePlayers, LocalizationResourceManager.Instance["ActivePlayers"]);
		Assert.Equal("Active Players", AppResources.ActivePlayers);
	}

	// The Spanish strings (the es satellite assembly that ships with the app) hold every key of the neutral file, with its placeholders.
	[Fact]
	public void The_Spanish_strings_hold_every_key_with_the_same_placeholders()
	{
		// tryParents false stops the Spanish set from falling back to neutral entries, which would
		// otherwise hide a missing Spanish key.
		Dictionary<string, string> Strings(CultureInfo culture) => AppResources.ResourceManager.GetResourceSet(culture, true, false)
			.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => (string)e.Value);
		// Collects placeholders such as {0} or {1:N2} and sorts them, so a translation may reorder
		// them: 'Hi {1}, {0}' and '{0} and {1}' both give '{0} {1}'.
		static string Placeholders(string value) => string.Join(" ", Regex.Matches(value, @"\{\d+[^}]*\}").Select(m => m.Value).Order());

		var neutral = Strings(CultureInfo.InvariantCulture);
		var spanish = Strings(new CultureInfo("es"));
		Assert.True(neutral.Count > 400);
		// Lists neutral keys that Spanish lacks or whose placeholder set differs; keys found only
		// in Spanish are not checked.
		Assert.Empty(neutral.Where(e => !spanish.TryGetValue(e.Key, out var value) || Placeholders(value) != Placeholders(e.Value)).Select(e => e.Key));
		Assert.Equal("Inicio", spanish["HomeTitle"]);
	}

	// Every string.Format in src/ whose format is a resource (AppResources.X, AppResourceManager["X"], nameof(AppResources.X),
	// or X under `using static AppResources`) holds {0}..{n-1} for the n arguments the caller passes.
	[Fact]
	public void Each_key_the_code_formats_holds_a_placeholder_for_each_argument()
	{
		var src = new DirectoryInfo(AppContext.BaseDirectory);
		// Walks up from the test output folder to the first ancestor whose src folder holds the
		// project file.
		while (!File.Exists(Path.Combine(src.FullName, "src", "LanvaNix.csproj")))
			src = src.Parent;
		var calls = new List<(string Key, int Args, string Where)>();
		foreach (var file in Directory.EnumerateFiles(Path.Combine(src.FullName, "src"), "*.cs", SearchOption.AllDirectories))
		{
			var text = File.ReadAllText(file);
			foreach (Match m in Regex.Matches(text, @"\b[Ss]tring\.Format\("))
			{
				var args = SplitArguments(text, m.Index + m.Length);
				var first = args[0].Trim();
				// AppResources.Key and nameof(AppResources.Key) match the first group, and an
				// indexer ["Key"] matches the second. A bare identifier counts only if the
				// resource manager knows it as a key, which covers the using-static form.
				var key = Regex.Match(first, @"AppResources\.(\w+)|\[""(\w+)""\]") is { Success: true } k
					? (k.Groups[1].Success ? k.Groups[1].Value : k.Groups[2].Value)
					: Regex.IsMatch(first, @"^\w+$") && AppResources.ResourceManager.GetString(first) != null ? first : null;
				if (key != null)
					calls.Add((key.TrimStart('_'), args.Count - 1, Path.GetFileName(file)));
			}
		}

		Assert.True(calls.Count > 20);
		var faults = calls.Where(c =>
		{
			var value = AppResources.ResourceManager.GetString(c.Key) ?? "";
			// A call fails when some index below its argument count has no '{i' followed by ',',
			// ':' or '}', or when the string uses an index at or above the count. Example: 2 args
			// against 'Hi {0}' fail on the missing {1}, and 1 arg against '{0} of {1}' fails on
			// {1}. A key that is not found reads as "" and fails whenever it has arguments.
			return Enumerable.Range(0, c.Args).Any(i => !Regex.IsMatch(value, @"\{" + i + @"[,:}]"))
				|| Regex.Matches(value, @"\{(\d+)").Any(p => int.Parse(p.Groups[1].Value) >= c.Args);
		}).Select(c => $"{c.Key} ({c.Args} args, {c.Where})").Distinct().ToList();
		Assert.Empty(faults);
	}

	// The arguments of a call whose '(' ends just before start, split at top-level commas; string literals skipped.
	static List<string> SplitArguments(string text, int start)
	{
		var args = new List<string>();
		// depth counts brackets still open inside the current argument; only a comma at depth 0
		// separates arguments.
		int depth = 0, from = start;
		for (int i = start; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '"')
			{
				// Skips a string or char literal whole, stepping over each backslash escape, so
				// commas and brackets inside it never count.
				for (i++; i < text.Length && text[i] != '"'; i++)
					if (text[i] == '\\') i++;
			}
			else if (c == '\'')
			{
				for (i++; i < text.Length && text[i] != '\''; i++)
					if (text[i] == '\\') i++;
			}
			else if (c is '(' or '[' or '{') depth++;
			else if (c is ')' or ']' or '}' && depth > 0) depth--;
			else if (c == ')' || (c == ',' && depth == 0))
			{
				// The slice leaves out the separator: for 'Format(A.B, x)' the parts are 'A.B' and
				// ' x', and the caller trims the first.
				args.Add(text[from..i]);
				from = i + 1;
				// Scanning stops at the call's own ')', so the text after it is never read.
				if (c == ')') break;
			}
		}
		return args;
	}
}

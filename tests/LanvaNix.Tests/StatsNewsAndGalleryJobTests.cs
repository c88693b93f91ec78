/*
 * Stats and standings (J1, J2), news (K1, K2) and galleries (L1-L5), each run from the app's start against the in-process
 * backend: a signed-in coach opens the team's hub from the home list, taps the area's tile and works through the commands
 * the pages bind. The team's tiles, seasons, stats, articles and galleries are what the backend holds (server.Store).
 */
using System.Text.Json.Nodes;
using CommunityToolkit.Mvvm.Messaging;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Features;
using LanvaNix.Resources.Strings;
using LanvaNix.Services.Model;
using LanvaNix.Tests.Support;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Platform;
using SkiaSharp;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

/// <summary>
/// Tests seed server.Store before driving the app. The upload, edit and delete tests also read the
/// store back to confirm what the app sent or removed.
/// </summary>
public class StatsNewsAndGalleryJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public StatsNewsAndGalleryJobTests(ServerFixture server) => this.server = server;

	// The coach's team with one current season (its team instance is the team) and the hub's tiles the backend names.
	async Task<Session> CoachWithSeasonAsync(params string[] tiles)
	{
		var session = await Session.CoachAsync(server);
		var team = server.Store.Find("teams", session.TeamId);
		// A sport of its own: the app keeps a sport's stat modules for a day, across the tests' app starts.
		team["sportId"] = int.Parse(session.TeamId) + 1000;
		// Season 40 and its subseason 41 are both current. The stats and standings rows below are
		// keyed on subseason 41.
		team["seasons"] = JsonNode.Parse($$"""[{"id": 40, "name": "2026", "current": true, "seasonTeamId": {{session.TeamId}}, "subseasons": [{"id": 41, "name": "Spring", "current": true}]}]""");
		foreach (var tile in tiles)
		{
			// One menu_items row per requested tile name, for the hub to show.
			server.Store.Add("menu_items", new JsonObject { ["teamId"] = session.TeamId, ["displayName"] = tile });
		}
		return session;
	}

	// From the home list's team card to the hub, then the tile's command.
	static async Task OpenTileAsync(Session session, MenuItemsEnum type)
	{
		var app = session.App;
		// The create page's save also tells the home list of the new team (the list reloads); told again until it shows it.
		TeamHomeItem card = null;
		// MinValue makes the first check without a card send the message at once. After that it is
		// resent at most every two seconds, and only while the home list is the current location.
		var told = DateTime.MinValue;
		await app.WaitUntilAsync(async () =>
		{
			// Read on the UI thread. A null at any step (another page showing, no binding context,
			// no items yet) just means not found yet.
			card = await app.OnUiAsync(() => ((Shell.Current.CurrentPage as TeamListPage)?.BindingContext as TeamListViewModel)?.Items?.OfType<TeamHomeItem>().FirstOrDefault(i => i.Team.Id == session.TeamId));
			if (card == null && DateTime.UtcNow - told > TimeSpan.FromSeconds(2) && await app.LocationAsync() == "//home/team")
			{
				told = DateTime.UtcNow;
				WeakReferenceMessenger.Default.Send(new TeamListAddItemMessage(new TSTeam { Id = session.TeamId }));
			}
			return card != null;
		}, "the team's card");
		await app.OnUiAsync(() => card.ShowTeamDetailsCommand.Execute(card));
		var hub = await app.ViewModelAsync<TeamDetailsPage, TeamDetailsViewModel>();
		TeamDetailOptionItem tile = null;
		// Tiles may sit alone or inside groups, so they are flattened by Tiles before matching on
		// type.
		await app.WaitUntilAsync(async () => (tile = await app.OnUiAsync(() => Tiles(hub).FirstOrDefault(t => t.Type == type))) != null, $"the {type} tile");
		await app.OnUiAsync(() => tile.OptionCommand.Execute(null));
	}

	/// <summary>
	/// A single tile yields itself, two- and three-item groups yield their members, and any other
	/// item yields nothing. A null Items list yields no tiles.
	/// </summary>
	static IEnumerable<TeamDetailOptionItem> Tiles(TeamDetailsViewModel hub) => (hub.Items ?? []).SelectMany(i => i switch
	{
		TeamDetailOptionItem one => [one],
		Group2TeamDetailOption two => two.Items,
		Group3TeamDetailOption three => three.Items,
		_ => Enumerable.Empty<TeamDetailOptionItem>(),
	});

	// The Stats tile of a team of the example seed's sport, its players and the team with stats in the seed's soccer module
	// (its id a number, as the backend sends ids); the page once it shows the players' stats.
	async Task<(Session, StatsPage, StatsViewModel)> SoccerStatsAsync(string opponentStats)
	{
		var session = await CoachWithSeasonAsync("Stats");
		// Moves the team to the sport of the seed's stat module 30, replacing the per-team sport
		// set earlier. DeepClone is needed because a JsonNode can have only one parent.
		server.Store.Find("teams", session.TeamId)["sportId"] = server.ExampleSeed("stat_modules", "30")["sportId"]!.DeepClone();
		// The first player has 3 goals and 1 assist, the second 5 and 2. playerId is quoted in the
		// JSON while teamId is a bare number.
		foreach (var (player, goals, assists) in new[] { (Player(session, "Ana", "Diaz", "7"), 3, 1), (Player(session, "Ben", "Cole", "9"), 5, 2) })
			server.Store.Add("player_stats", JsonNode.Parse($$"""{"teamId": {{session.TeamId}}, "subseasonId": 41, "statModuleId": 30, "playerId": "{{player}}", "values": {"g": {{goals}}, "a": {{assists}}} }""").AsObject());
		// Team totals are 8 goals and 3 assists. The caller's opponentStats JSON is spliced in, so
		// the team tab can be tested with and without the opponents' figures. The triple-dollar
		// raw string keeps the single and double braces literal.
		server.Store.Add("team_stats", JsonNode.Parse($$$"""{"teamId": {{{session.TeamId}}}, "subseasonId": 41, "currentTeamStats": [{"statModuleId": 30, "values": {"g": 8, "a": 3}}], "opponentStats": {{{opponentStats}}} }""").AsObject());

		await OpenTileAsync(session, MenuItemsEnum.Stats);
		var page = await session.App.WaitForPageAsync<StatsPage>();
		var stats = await session.App.OnUiAsync(() => (StatsViewModel)page.BindingContext);
		// Items fill in after loading, so the page is returned only once a module is present.
		await session.App.WaitUntilAsync(() => stats.Items?.Count > 0, "the players' stats");
		return (session, page, stats);
	}

	[Fact]
	public async Task J1_season_stats_show_the_players_and_the_team_tab()
	{
		var (session, page, stats) = await SoccerStatsAsync("""[{"statModuleId": 30, "values": {"g": 6, "a": 2}}]""");
		using var _ = session;

		var module = Assert.IsType<PlayerStatsModuleCellModel>(Assert.Single(stats.Items));
		Assert.Equal("Field Players", module.StatModuleTitle);
		// The 5-goal player is listed before the 3-goal one.
		Assert.Equal(["Ben", "Ana"], module.PlayersNamesItems.OfType<PlayerNameModel>().Select(p => p.PlayersFirstName));
		// Each column is its header followed by one value per player, in the row order above:
		// G|5|3 and A|2|1.
		Assert.Equal(["G|5|3", "A|2|1"], module.PlayersStatsItems.Select(c => string.Join("|", c.StatsList.Select(s => s is PlayerStatModel v ? v.PlayerStat : s.HeaderTitle))));

		// The tab is switched by clicking the named button on the page, not through a view-model
		// command.
		await session.App.OnUiAsync(() => page.FindByName<Button>("teamStatsBtn").SendClicked());
		await session.App.WaitUntilAsync(() => stats.IsOnTeamStats && stats.Items?.FirstOrDefault() is TeamStatsHeaderModel, "the team's stats");
		// The team tab lists the module header, then one row per stat as own:opponent, for example
		// goals 8 against the opponents' 6.
		Assert.Equal(["Field Players", "Goals 8:6", "Assists 3:2"], stats.Items.Cast<TeamStatsModel>().Select(s => s is TeamStatsHeaderModel h ? h.StatModuleTitle : $"{s.StatTitle} {s.CurrentTeamStat}:{s.OpponentTeamStat}"));
	}

	[Fact]
	public async Task J1_the_team_tab_leaves_out_a_module_without_the_opponents_stats()
	{
		var (session, page, stats) = await SoccerStatsAsync("[]");
		using var _ = session;

		await session.App.OnUiAsync(() => page.FindByName<Button>("teamStatsBtn").SendClicked());
		// With an empty opponentStats list the module is left out entirely, so the tab shows
		// nothing rather than the team's own figures alone.
		await session.App.WaitUntilAsync(() => stats.IsOnTeamStats && stats.Items?.Count == 0, "the team's tab, empty");
	}

	[Fact]
	public async Task J2_standings_list_the_league_in_the_backends_order()
	{
		using var session = await CoachWithSeasonAsync("Standings");
		var app = session.App;
		// Rows are added in standings order, and the assertions expect that order back unchanged.
		foreach (var (team, wins, losses) in new[] { ("Lions", 6, 1), ("Tigers U12", 4, 3), ("Bears", 2, 5) })
		{
			server.Store.Add("standings", JsonNode.Parse($$"""{"subseasonId": 41, "containerName": "Division A", "teamInstanceName": "{{team}}", "data": {"W": {{wins}}, "L": {{losses}}} }""").AsObject());
		}

		await OpenTileAsync(session, MenuItemsEnum.Standings);
		var standings = await app.ViewModelAsync<StandingsPage, StandingsViewModel>();
		await app.WaitUntilAsync(() => standings.Items?.Count > 0, "the standings");

		var table = Assert.IsType<PlayerStatsModuleCellModel>(Assert.Single(standings.Items));
		// The single table is titled by the rows' container name.
		Assert.Equal(("Division A", "Tigers U12"), (table.StatModuleTitle, standings.TeamName));
		Assert.Equal(["Lions", "Tigers U12", "Bears"], table.PlayersNamesItems.OfType<PlayerNameModel>().Select(p => p.PlayersFirstName));
		// Each column is one stat with a value per team, in list order: W 6,4,2 and L 1,3,5.
		Assert.Equal(["W|6|4|2", "L|1|3|5"], table.PlayersStatsItems.Select(c => string.Join("|", c.StatsList.Select(s => s is PlayerStatModel v ? v.PlayerStat : s.HeaderTitle))));
	}

	async Task<(Session, TeamNewsViewModel)> TeamNewsAsync()
	{
		var session = await CoachWithSeasonAsync("News");
		// The first article gets day 2 and the second day 1. The day also ends each article's
		// address, which K2 checks.
		foreach (var (title, day) in new[] { ("Spring opener", 2), ("Tryouts", 1) })
		{
			server.Store.Add("news_articles", new JsonObject
			{
				["teamId"] = session.TeamId, ["title"] = title, ["author"] = "Coach Kim", ["newsDate"] = new DateTime(2026, 4, day, 9, 0, 0, DateTimeKind.Utc),
				["sanitizedContent"] = $"{title}: see you at the field.", ["urlString"] = $"https://news.team.org/{session.TeamId}/{day}",
			});
		}
		await OpenTileAsync(session, MenuItemsEnum.News);
		var news = await session.App.ViewModelAsync<TeamNewsPage, TeamNewsViewModel>();
		await session.App.WaitUntilAsync(() => news.Items?.Count == 2, "the team's articles");
		return (session, news);
	}

	[Fact]
	public async Task K1_team_news_lists_the_articles_and_opens_one()
	{
		var (session, news) = await TeamNewsAsync();
		using var _ = session;

		Assert.Equal(["Spring opener", "Tryouts"], news.Items.Select(a => a.NewsArticle.Title));
		// The byline resource carries a {0} placeholder for the author.
		Assert.Equal(AppResources.ByAutor.Replace("{0}", "Coach Kim"), news.Items[0].DisplayByAuthor);
		await session.App.OnUiAsync(() => news.NewsArticleSelectedCommand.Execute(news.Items[1]));

		var article = await session.App.ViewModelAsync<TeamNewsArticlePage, TeamNewsArticleViewModel>();
		Assert.Equal("Tryouts", article.Article.NewsArticle.Title);
	}

	[Fact]
	public async Task K2_an_article_shows_its_text_and_shares_its_address()
	{
		var (session, news) = await TeamNewsAsync();
		using var _ = session;
		await session.App.OnUiAsync(() => news.NewsArticleSelectedCommand.Execute(news.Items[0]));
		var article = await session.App.ViewModelAsync<TeamNewsArticlePage, TeamNewsArticleViewModel>();
		await session.App.WaitUntilAsync(() => article.TabBarItems != null, "the article's share button");

		Assert.Equal(("Spring opener", "Spring opener: see you at the field."), (article.Article.NewsArticle.Title, article.Article.NewsArticle.SanitizedContent));
		// The expected text is everything after the [share] prefix: a space, a colon and the first
		// article's address, which ends in day 2.
		var shared = await ConsoleAsync(session.App, () => article.TabBarItems.ActionItems.Single().ActionItemCommand.Execute(null), "[share]");
		Assert.Equal($" : https://news.team.org/{session.TeamId}/2", shared);
	}

	// What the app writes to the console (the share sheet, the launcher) after the action, from the line starting with prefix.
	static async Task<string> ConsoleAsync(AppHost app, Action action, string prefix)
	{
		// Output written while the action runs is captured. The first line with the prefix is
		// taken, a trailing carriage return is stripped and the prefix is cut off. First throws if
		// no such line appears.
		var output = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(action), prefix);
		return output.Split('\n').First(l => l.StartsWith(prefix)).TrimEnd('\r')[prefix.Length..];
	}

	// The team's galleries: a photo and a video gallery of one connection (listed once), and a second photo gallery.
	(string Photos, string Videos) Galleries(Session session)
	{
		// Adds one gallery row. Photo galleries use createdOn/updatedOn and video galleries
		// createdAt/updatedAt.
		JsonObject Gallery(string collection, string name, string connection, int day) => server.Store.Add(collection, new JsonObject
		{
			["objectId"] = session.TeamId, ["objectType"] = "team_instance", ["name"] = name, ["galleryConnectionId"] = connection,
			[collection == "photo_galleries" ? "createdOn" : "createdAt"] = new DateTime(2026, 3, day), [collection == "photo_galleries" ? "updatedOn" : "updatedAt"] = new DateTime(2026, 4, day),
		});
		// The photo and video galleries share the connection "spring" and so make one list entry.
		// The third gallery makes the second entry.
		var photos = ServerJson.S(Gallery("photo_galleries", "Spring season", "spring", 1), "id");
		var videos = ServerJson.S(Gallery("video_galleries", "Spring season", "spring", 1), "id");
		Gallery("photo_galleries", "Team portraits", "portraits", 2);
		return (photos, videos);
	}

	// From the hub's gallery tile to the gallery that holds the photos and videos.
	static async Task<TeamGalleryViewModel> OpenGalleryAsync(Session session, string name)
	{
		var app = session.App;
		await OpenTileAsync(session, MenuItemsEnum.Gallery);
		var galleries = await app.ViewModelAsync<TeamGalleriesPage, TeamGalleriesViewModel>();
		TeamGalleryViewItem entry = null;
		// Waits for the list entry with the given name, then runs its command.
		await app.WaitUntilAsync(async () => (entry = await app.OnUiAsync(() => galleries.Items?.OfType<TeamGalleryViewItem>().FirstOrDefault(g => g.GalleryName == name))) != null, $"the gallery {name}");
		await app.OnUiAsync(() => entry.Command.Execute(null));
		var gallery = await app.ViewModelAsync<TeamGalleryPage, TeamGalleryViewModel>();
		// GalleryItems stays null until the media load, so a non-null list marks the load as
		// finished even with zero items.
		await app.WaitUntilAsync(() => gallery.GalleryItems != null, "the gallery's media");
		return gallery;
	}

	[Fact]
	public async Task L1_team_galleries_list_and_one_shows_its_photos_and_videos()
	{
		using var session = await CoachWithSeasonAsync("Photos", "Videos");
		var app = session.App;
		var (photos, videos) = Galleries(session);
		server.Store.Add("gallery_photos", JsonNode.Parse($$"""{"photoGalleryId": {{photos}}, "description": "Opening day", "userName": "Ana Lee", "createdOn": "2026-03-05T10:00:00Z", "selfLocation": "https://photos.team.org/1", "thumbnails": {"large": "https://photos.team.org/1/large.jpg", "small": "https://photos.team.org/1/small.jpg"} }""").AsObject());
		// The video's links hold a thumbnail and then the playable file.
		server.Store.Add("uploaded_videos", JsonNode.Parse($$"""{"videoGalleryId": {{videos}}, "description": "Highlights", "userName": "Ana Lee", "createdAt": "2026-03-06T10:00:00Z", "selfLocation": "https://videos.team.org/2", "links": ["https://videos.team.org/2/thumb.jpg", "https://videos.team.org/2/video.mp4"]}""").AsObject());

		await OpenTileAsync(session, MenuItemsEnum.Gallery);
		var galleries = await app.ViewModelAsync<TeamGalleriesPage, TeamGalleriesViewModel>();
		await app.WaitUntilAsync(() => galleries.Items?.Count == 2, "the team's galleries");
		Assert.Equal(["Spring season", "Team portraits"], galleries.Items.Cast<TeamGalleryViewItem>().Select(g => g.GalleryName));

		await app.OnUiAsync(() => galleries.Items[0].Command.Execute(null));
		var gallery = await app.ViewModelAsync<TeamGalleryPage, TeamGalleryViewModel>();
		await app.WaitUntilAsync(() => gallery.GalleryItems?.Count == 2, "the gallery's photo and video");
		// The expected order puts the video, created a day after the photo, first. A photo's
		// source is its large thumbnail and a video's is its second link.
		Assert.Equal([("Highlights", MediaFormatType.Video, "https://videos.team.org/2/video.mp4"), ("Opening day", MediaFormatType.Photo, "https://photos.team.org/1/large.jpg")],
			gallery.GalleryItems.Select(m => (m.MediaSubtitle, m.MediaFormatType, m.MediaSource)));
		// The gallery's title is the team's name, not the gallery's name.
		Assert.Equal("Tigers U12", gallery.GalleryTitle);
	}

	// A photo and a video on this machine for the media picker to hand out.
	static string MediaFile(string extension)
	{
		// A fresh GUID name in the temp folder keeps repeated runs from clashing.
		var path = Path.Combine(Path.GetTempPath(), $"{Guid.NewGuid():N}{extension}");
		if (extension == ".jpg")
		{
			// An 8x6 solid-colour bitmap, encoded as JPEG at quality 90, gives the picker a real
			// image file.
			using var bitmap = new SKBitmap(8, 6);
			bitmap.Erase(SKColors.Orange);
			using var data = bitmap.Encode(SKEncodedImageFormat.Jpeg, 90);
			File.WriteAllBytes(path, data.ToArray());
		}
		else
		{
			// Any other extension gets this fixed short byte sequence as the file's content.
			File.WriteAllBytes(path, [0, 0, 0, 24, 102, 116, 121, 112, 109, 112, 52, 50]);
		}
		return path;
	}

	// The gallery's "+", the media type and "Choose From Library" answered, the picked file captioned and saved.
	static async Task UploadAsync(AppHost app, TeamGalleryViewModel gallery, string mediaType, string file, string caption)
	{
		// Both prompt answers and the picked file are queued before the button is pressed, in the
		// order the prompts come.
		app.Answer(mediaType);
		app.Answer(AppResources.ChooseFromLibrary);
		DevicePicks.EnqueueFile(file);
		await app.WaitUntilAsync(() => gallery.TabBarItems != null, "the gallery's upload button");
		await app.OnUiAsync(() => gallery.TabBarItems.ActionItems.Single().ActionItemCommand.Execute(null));
		var page = await app.WaitForPageAsync<ManageMediaPage>();
		// The toolbar fills after the page appears, so the test waits for it; the last toolbar
		// item is taken as save.
		await app.WaitUntilAsync(async () => await app.OnUiAsync(() => page.ToolbarItems.Count) > 0, "the save button");
		await app.OnUiAsync(() =>
		{
			((ManageMediaViewModel)page.BindingContext).MediaDescriptionViewItem.Value = caption;
			page.ToolbarItems.Last().Command.Execute(null);
		});
		// Being back on the gallery page marks the save as done.
		await app.WaitForPageAsync<TeamGalleryPage>();
	}

	[Fact]
	public async Task L2_a_coach_uploads_a_photo_and_a_video_to_a_gallery()
	{
		using var session = await CoachWithSeasonAsync("Photos", "Videos");
		var app = session.App;
		var (photos, videos) = Galleries(session);
		var gallery = await OpenGalleryAsync(session, "Spring season");

		await UploadAsync(app, gallery, AppResources.Image, MediaFile(".jpg"), "Team huddle");
		await UploadAsync(app, gallery, AppResources.Video, MediaFile(".mp4"), "Warm-up");

		await app.WaitUntilAsync(() => gallery.GalleryItems?.Count == 2, "the photo and the video in the gallery");
		// The later upload is listed first.
		Assert.Equal([("Warm-up", MediaFormatType.Video), ("Team huddle", MediaFormatType.Photo)], gallery.GalleryItems.Select(m => (m.MediaSubtitle, m.MediaFormatType)));
		var photo = Assert.Single(server.Store.Where("gallery_photos", "photoGalleryId", photos));
		var video = Assert.Single(server.Store.Where("uploaded_videos", "videoGalleryId", videos));
		Assert.Equal(("Team huddle", "Warm-up"), (ServerJson.S(photo, "description"), ServerJson.S(video, "description")));
		// The photo's s3Key is a temporary upload key. The video's key must match a stored file
		// with the mp4 content type.
		Assert.StartsWith("tmp_photo/", ServerJson.S(photo, "s3Key"));
		Assert.Contains(server.Store.All("files"), f => ServerJson.S(f, "key") == ServerJson.S(video, "s3Key") && ServerJson.S(f, "contentType") == "video/mp4");
	}

	// A photo and a video in the gallery (their files held by the backend), the gallery open.
	async Task<(Session, TeamGalleryViewModel, JsonObject Photo, JsonObject Video)> GalleryWithMediaAsync()
	{
		var session = await CoachWithSeasonAsync("Photos", "Videos");
		var (photos, videos) = Galleries(session);
		// Stores the file's bytes as base64 under a fresh key and returns the backend address that
		// serves them, so the app loads real media.
		string Url(string extension, string type, string path)
		{
			var key = $"gallery/{Guid.NewGuid():N}{extension}";
			server.Store.Add("files", new JsonObject { ["key"] = key, ["contentType"] = type, ["data"] = Convert.ToBase64String(File.ReadAllBytes(path)) });
			return $"{server.Url}/files/{key}";
		}
		var photoUrl = Url(".jpg", "image/jpeg", MediaFile(".jpg"));
		var videoUrl = Url(".mp4", "video/mp4", MediaFile(".mp4"));
		// Gallery ids are stored as numbers here, parsed from the text ids that Galleries returns.
		var photo = server.Store.Add("gallery_photos", new JsonObject
		{
			["photoGalleryId"] = int.Parse(photos), ["description"] = "Opening day", ["userName"] = "Ana Lee", ["selfLocation"] = photoUrl, ["createdOn"] = new DateTime(2026, 3, 5),
			["thumbnails"] = new JsonObject { ["large"] = photoUrl, ["small"] = photoUrl },
		});
		var video = server.Store.Add("uploaded_videos", new JsonObject
		{
			["videoGalleryId"] = int.Parse(videos), ["description"] = "Highlights", ["userName"] = "Ana Lee", ["selfLocation"] = videoUrl, ["links"] = new JsonArray(videoUrl),
		});
		var gallery = await OpenGalleryAsync(session, "Spring season");
		// GalleryItems is already non-null here, because OpenGalleryAsync waited for it.
		await session.App.WaitUntilAsync(() => gallery.GalleryItems.Count == 2, "the photo and the video");
		return (session, gallery, photo, video);
	}

	// A gallery item tapped: the full-screen view, its options shown.
	static async Task<ViewMediaPageViewModel> ViewAsync(AppHost app, TeamGalleryViewModel gallery, MediaFormatType type)
	{
		// Single fails if two items share the media type.
		await app.OnUiAsync(() => gallery.GalleryItems.Single(m => m.MediaFormatType == type).Command.Execute(null));
		var view = await app.ViewModelAsync<ViewMediaPage, ViewMediaPageViewModel>();
		// The wait needs both the options and the matching media type, so the view model of an
		// item viewed earlier is not taken for this one.
		await app.WaitUntilAsync(() => view.HasMediaOptions && view.MediaViewItem.MediaFormatType == type, "the media's options");
		return view;
	}

	[Fact]
	public async Task L3_a_photo_full_screen_is_shared_and_saved_to_the_album()
	{
		var (session, gallery, photo, _) = await GalleryWithMediaAsync();
		using var _ = session;
		var app = session.App;
		var view = await ViewAsync(app, gallery, MediaFormatType.Photo);
		// The album's file count is taken before the save, so the check only counts the one new
		// file.
		var album = Path.Combine(DeviceEssentials.Home, "Photos");
		var saved = Directory.Exists(album) ? Directory.GetFiles(album).Length : 0;

		Assert.Equal(("Opening day", false), (view.MediaViewItem.MediaSubtitle, view.IsVideo));
		// Each Answer picks the option for the next prompt, so the same EditMediaCommand first
		// shares and then saves.
		app.Answer(nameof(MediaOptions.Share));
		var shared = await ConsoleAsync(app, () => view.EditMediaCommand.Execute(null), "[share]");
		app.Answer(nameof(MediaOptions.Save));
		var toast = await ConsoleAsync(app, () => view.EditMediaCommand.Execute(null), "[toast]");

		Assert.Equal($" : {ServerJson.S(photo, "selfLocation")}", shared);
		Assert.Equal(" Media Saved", toast);
		Assert.Equal(saved + 1, Directory.GetFiles(album).Length);
	}

	[Fact]
	public async Task L4_a_coach_edits_a_photos_caption()
	{
		var (session, gallery, photo, _) = await GalleryWithMediaAsync();
		using var _ = session;
		var app = session.App;
		var view = await ViewAsync(app, gallery, MediaFormatType.Photo);

		app.Answer(nameof(MediaOptions.Edit));
		await app.OnUiAsync(() => view.EditMediaCommand.Execute(null));
		var page = await app.WaitForPageAsync<ManageMediaPage>();
		await app.WaitUntilAsync(async () => await app.OnUiAsync(() => page.ToolbarItems.Count) > 0, "the save button");
		await app.OnUiAsync(() =>
		{
			((ManageMediaViewModel)page.BindingContext).MediaDescriptionViewItem.Value = "Opening day, 2026";
			page.ToolbarItems.Last().Command.Execute(null);
		});

		// Saving returns to the view page. The caption is then checked on the open view, in the
		// backend row and, once reloaded, in the gallery list.
		await app.WaitForPageAsync<ViewMediaPage>();
		Assert.Equal("Opening day, 2026", view.MediaViewItem.MediaSubtitle);
		Assert.Equal("Opening day, 2026", ServerJson.S(photo, "description"));
		await app.WaitUntilAsync(() => gallery.GalleryItems?.Any(m => m.MediaSubtitle == "Opening day, 2026") == true, "the new caption in the gallery");
	}

	[Fact]
	public async Task L5_a_coach_deletes_a_photo_and_a_video()
	{
		var (session, gallery, photo, video) = await GalleryWithMediaAsync();
		using var _ = session;
		var app = session.App;

		foreach (var type in new[] { MediaFormatType.Photo, MediaFormatType.Video })
		{
			var view = await ViewAsync(app, gallery, type);
			// Each item needs two answers: the Delete option, then the confirm button's text.
			app.Answer(nameof(MediaOptions.Delete));
			app.Answer(AppResources.Delete);
			await app.OnUiAsync(() => view.EditMediaCommand.Execute(null));
			await app.WaitForPageAsync<TeamGalleryPage>();
			// Waits until no item of that type remains before viewing the next one.
			await app.WaitUntilAsync(() => gallery.GalleryItems?.Any(m => m.MediaFormatType == type) == false, $"the {type} gone from the gallery");
		}

		Assert.Empty(gallery.GalleryItems);
		// The rows added by GalleryWithMediaAsync must be gone from the store.
		Assert.DoesNotContain(photo, server.Store.All("gallery_photos"));
		Assert.DoesNotContain(video, server.Store.All("uploaded_videos"));
	}

	/// <summary>
	/// Adds a player persona to the team's roster. The result is used as the playerId in the stats
	/// rows.
	/// </summary>
	string Player(Session session, string first, string last, string jersey) => ServerJson.S(server.Store.Add("roster_personas", new JsonObject
	{
		["rosterId"] = session.TeamId, ["firstName"] = first, ["lastName"] = last, ["jerseyNumber"] = jersey, ["rosterRole"] = "player",
	}), "id");
}

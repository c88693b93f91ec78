/*
 * Schedule, events, games and venues (jobs E1-E9, F1-F3, G1-G2), each run from the app's start through the pages'
 * view models, signed in as the coach of a new team, against the in-process backend.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells.Models;
using LanvaNix._Common.Components;
using LanvaNix._Common.ViewHandler;
using LanvaNix.Features;
using LanvaNix.Features.AddGame;
using LanvaNix.ExtensionMethods;
using LanvaNix.Features.Schedules;
using LanvaNix.Features.Schedules.Model;
using LanvaNix.Features.Schedules.ManageEvents;
using LanvaNix.Features.Team.AddGame;
using LanvaNix.Platforms.iOS.Schedules.Calendar;
using LanvaNix.Resources.Strings;
using LanvaNix.Services;
using LanvaNix.Services.Models;
using LanvaNix.Tests.Support;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using ServerJson = LanvaNix.ApiServer.J;

namespace LanvaNix.Tests;

public class ScheduleJobTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ScheduleJobTests(ServerFixture server) => this.server = server;

	static DateTime Day(int days, int hour) => DateTime.Now.Date.AddDays(days).AddHours(hour);

	// An event the team already has (made through the app's calendar client), in the device's zone.
	async Task<Event> EventAsync(Session session, string title, DateTime start, string location = null)
		=> await session.App.Get<SECalendarRefitProviderServices>().CreateSingleEventAsync(session.TeamId, new SingleEventRequest
		{
			Title = title, Type = "event", Status = "scheduled", StartDateTime = start.ToUniversalTime(), EndDateTime = start.AddHours(1).ToUniversalTime(),
			InitialStartDateTime = start.ToUniversalTime(), LocalTimezone = TimeZoneInfo.Local.Id, LocationName = location, LocationAddress = location == null ? null : "100 River Rd",
		});

	static async Task<SchedulesPage> TeamSchedulePageAsync(Session session)
	{
		var team = await session.App.Get<TeamService>().GetTeamByIdAsync(session.TeamId, forceUpdate: true);
		await session.App.GoToAsync("/schedule", SchedulesQueryProperty.Create(team));
		var page = await session.App.WaitForPageAsync<SchedulesPage>();
		await session.App.WaitUntilAsync(() => page.CalendarViewModel != null, "the calendar");
		return page;
	}

	// The page's calendar, once the page is shown and its view has its handler.
	static ScheduleView Calendar(SchedulesPage page) => (((Microsoft.Maui.IView)page.FindByName("nativeScheduleView")).Handler as ScheduleViewHandler)?.PlatformView;

	// The events the calendar's selected day (the carousel's middle page) shows.
	static List<EventWrapper> Shown(SchedulesPage page)
	{
		const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		var carousel = (UIKit.UICollectionView)typeof(ScheduleView).GetProperty("carouselCollectionView", hidden)!.GetValue(Calendar(page));
		var cell = carousel.CellForItem(Foundation.NSIndexPath.FromItemSection(1, 0));
		var source = cell == null ? null : (LanvaNix.Platforms.iOS.Schedules.Calendar.Cells.ScheduleDayCollectionViewSource)typeof(LanvaNix.Platforms.iOS.Schedules.Calendar.Cells.EventCarouselSlideCell).GetField("scheduleDayCollectionViewSource", hidden)!.GetValue(cell);
		return source?.Items?.OfType<EventWrapper>().ToList() ?? [];
	}

	// Chooses a day on the calendar (again, as a user would, while it does not show them yet) until it shows these titles.
	static async Task DayAsync(AppHost app, SchedulesPage page, DateTime day, params string[] expected)
	{
		await app.WaitUntilAsync(() => Calendar(page) != null, "the calendar view");
		var chosen = DateTime.MinValue;
		await app.WaitUntilAsync(async () =>
		{
			if (Calendar(page)?.CarouselDays?[1].Date.Date == day.Date && Shown(page).Select(e => e.Title).SequenceEqual(expected))
				return true;
			if (DateTime.UtcNow - chosen > TimeSpan.FromSeconds(3))
			{
				chosen = DateTime.UtcNow;
				await app.OnUiAsync(() => page.CalendarViewModel.ChangeSelectedDate(day, false));
			}
			return false;
		}, $"{string.Join(", ", expected)} on {day:d}");
	}

	// "+ Event" on the team schedule's tab bar, then the action sheet's choice.
	static async Task OpenAddAsync(Session session, string choice)
	{
		var schedule = (await TeamSchedulePageAsync(session)).ViewModel;
		await session.App.WaitUntilAsync(() => schedule.TabBarItems?.ActionItems.Any(i => i.ActionItemTitle == AppResources.Event) == true, "the + Event action");
		session.App.Answer(choice);
		await session.App.OnUiAsync(() => schedule.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Event).ActionItemCommand.Execute(null));
	}

	static async Task<ManageEventViewModel> EventFormAsync(AppHost app)
	{
		var form = await app.ViewModelAsync<ManageEventPage, ManageEventViewModel>();
		await app.WaitUntilAsync(() => form.TimeZoneViewItem?.TimeZone != null && form.MonthDaysList != null, "the time zone preset");
		return form;
	}

	// Event details, opened as the schedule's event cell opens them.
	async Task<EventDetailsViewModel> DetailsAsync(Session session, DateTime day, string title)
	{
		var page = await TeamSchedulePageAsync(session);
		await DayAsync(session.App, page, day, title);
		await session.App.OnUiAsync(() => Shown(page).Single().OnEventTapped());
		var details = await session.App.ViewModelAsync<EventDetailsPage, EventDetailsViewModel>();
		await session.App.WaitUntilAsync(() => details.Items?.Count > 0 && details.TabBarItems != null, "the event details");
		return details;
	}

	static Task TapAsync(AppHost app, TabBarActionModel bar, string title) =>
		app.OnUiAsync(() => bar.ActionItems.First(i => i.ActionItemTitle == title).ActionItemCommand.Execute(null));


	JsonObject Stored(Session session, string title) => server.Store.Where("events", "teamId", session.TeamId).Single(e => ServerJson.S(e, "title") == title);

	[Fact]
	public async Task E8_a_member_subscribes_to_the_team_calendar()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var schedule = (await TeamSchedulePageAsync(session)).ViewModel;
		await app.WaitUntilAsync(() => schedule.TabBarItems != null, "the tab bar");
		await TapAsync(app, schedule.TabBarItems, AppResources.Subscribe);
		var subscribe = await app.ViewModelAsync<CalendarSubscriptionPage, CalendarSubscriptionViewModel>();
		await app.WaitUntilAsync(() => subscribe.DeviceCalendarType != null, "the choices");

		var feed = $"{server.Url}/ical/v3/calendar/ical?team_ids={session.TeamId}";
		foreach (var (choice, line) in new[] { (subscribe.DeviceCalendarType, "[open] "), (AppResources.GoogleCalendar, "[open] https://calendar.google.com/calendar/u/0/r?cid=") })
		{
			var output = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => subscribe.SubscribeToCalendarCommand.Execute(choice)), "[open]");
			Assert.Contains(line + feed, output);
		}
		await app.OnUiAsync(() => subscribe.SubscribeToCalendarCommand.Execute(AppResources.OtherCalendar));
		await app.WaitUntilAsync(async () => (await Clipboard.Default.GetTextAsync())?.EndsWith($"?team_ids={session.TeamId}") == true, "the feed on the clipboard");
	}

	static async Task<ManageGameViewModel> GameFormAsync(AppHost app)
	{
		var form = await app.ViewModelAsync<ManageGamePage, ManageGameViewModel>();
		await app.WaitUntilAsync(() => form.OpponentOptions != null && form.TimeZoneViewItem.TimeZone != null, "the game form");
		return form;
	}

	[Fact]
	public async Task G1_G2_a_venue_and_sub_venue_or_a_searched_address_come_back_to_the_event()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		server.Store.Find("teams", session.TeamId)["orgDetails"] = new JsonObject { ["id"] = 7002, ["name"] = "Springfield FC" };
		var venue = server.Store.Add("venues", new JsonObject { ["orgId"] = 7002, ["name"] = "Riverside Park", ["address"] = new JsonObject { ["street"] = "100 River Rd", ["city"] = "Springfield" } });
		server.Store.Add("subvenues", new JsonObject { ["venueId"] = venue["id"]!.DeepClone(), ["name"] = "Field 2" });
		server.Store.Add("places", JsonNode.Parse("""{ "placeId": "place-g2", "name": "Lakeside Gym", "formattedAddress": "5 Lake St, Shelbyville", "geometry": { "location": { "lat": 40.1, "lng": -75.2 } } }""")!.AsObject());
		await OpenAddAsync(session, AppResources.AddEvent);
		var form = await EventFormAsync(app);

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		var search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		await app.WaitUntilAsync(() => search.Items?.OfType<SELocationsViewItem>().Any() == true, "the organization's venues");
		await app.OnUiAsync(() => search.Items.OfType<SELocationsViewItem>().Single().Command.Execute(null));
		await app.WaitUntilAsync(() => search.Subvenues?.Count == 1, "the sub-venues");
		await app.OnUiAsync(() => search.Subvenues[0].SelectItemCommand.Execute(null));
		await app.WaitForPageAsync<ManageEventPage>();
		await app.WaitUntilAsync(() => (form.LocationName, form.LocationDetails) == ("Riverside Park", "Field 2"), "the venue on the form");

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		await app.WaitUntilAsync(() => search.Items?.Count > 0, "the venues");
		await app.OnUiAsync(() => search.Items.OfType<SELocationsViewItem>().Single().Command.Execute(null));
		await app.WaitUntilAsync(() => search.Subvenues?.Count == 1, "the sub-venues");
		app.Answer("Bench 3");
		await app.OnUiAsync(() => search.AddSubVenueCommand.Execute(null));
		await app.WaitForPageAsync<ManageEventPage>();
		await app.WaitUntilAsync(() => form.LocationDetails == "Bench 3", "the added sub-venue on the form");

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		await app.OnUiAsync(() => search.PerformSearch("Lakeside"));
		await app.WaitUntilAsync(() => search.Items?.OfType<GooglePredictionViewItem>().Any() == true, "the address found");
		await app.OnUiAsync(() => search.Items.OfType<GooglePredictionViewItem>().Single().Command.Execute(null));
		var place = await app.ViewModelAsync<LocationDetailsPage, LocationDetailsViewModel>();
		await app.WaitUntilAsync(() => place.PlaceName == "Lakeside Gym", "the place's details");
		await app.OnUiAsync(() => place.SelectLocationCommand.Execute(null));
		await app.WaitForPageAsync<ManageEventPage>();
		await app.WaitUntilAsync(() => form.LocationName == "Lakeside Gym", "the address on the form");
		await app.OnUiAsync(() =>
		{
			form.EventNameViewItem.Value = "Open gym";
			form.CreateEventCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Any(), "the event in the backend");
		Assert.Equal("Lakeside Gym", ServerJson.S(Stored(session, "Open gym"), "locationName"));
	}
}

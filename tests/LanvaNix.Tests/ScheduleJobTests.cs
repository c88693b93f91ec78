/*
 * Schedule, events, games and venues (jobs E1-E9, F1-F3, G1-G2), each run from the app's start through the pages'
 * view models, signed in as the coach of a new team, against the in-process backend.
 */
using System.Text.Json.Nodes;
using LanvaNix._Common.Cells;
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

/// <summary>
/// Runs the schedule, event, game and venue jobs against one ServerFixture, which xUnit creates
/// once and shares with every test in the class. Because the fixture is shared, each test makes its
/// own coach session, disposed by its using declaration, and finds its rows in the shared store by
/// that session's team id. The helpers chain in a fixed order: seed events through the app's own
/// client, open the team schedule, pick a day and wait for the titles, then open details or a form
/// from there. Most asserts check both a view model and the backend store, so a change that shows
/// up on only one side fails.
/// </summary>
public class ScheduleJobTests : IClassFixture<ServerFixture>
{
	/// <summary>
	/// The in-process backend and its store, which every test reads to check what the app actually
	/// saved.
	/// </summary>
	readonly ServerFixture server;

	/// <summary>
	/// xUnit passes in the shared fixture; no other state is kept between tests.
	/// </summary>
	public ScheduleJobTests(ServerFixture server) => this.server = server;

	/// <summary>
	/// Midnight of today in local time, moved by whole days and then by hours, so Day(1, 18) is
	/// tomorrow at 18:00 and Day(2, 0) is the start of the day after tomorrow. The value stays
	/// local, which EventAsync relies on when it converts to UTC.
	/// </summary>
	static DateTime Day(int days, int hour) => DateTime.Now.Date.AddDays(days).AddHours(hour);

	// An event the team already has (made through the app's calendar client), in the device's zone.
	async Task<Event> EventAsync(Session session, string title, DateTime start, string location = null)
		=> await session.App.Get<SECalendarRefitProviderServices>().CreateSingleEventAsync(session.TeamId, new SingleEventRequest
		{
			Title = title, Type = "event", Status = "scheduled", StartDateTime = start.ToUniversalTime(), EndDateTime = start.AddHours(1).ToUniversalTime(),
			InitialStartDateTime = start.ToUniversalTime(), LocalTimezone = TimeZoneInfo.Local.Id, LocationName = location, LocationAddress = location == null ? null : "100 River Rd",
		});

	/// <summary>
	/// Opens the team's own schedule route instead of the Schedules tab, so the page belongs to
	/// this session's team.
	/// </summary>
	static async Task<SchedulesPage> TeamSchedulePageAsync(Session session)
	{
		// forceUpdate asks for a fresh copy of the team rather than a cached one, so the page is
		// built from the team as the backend has it now.
		var team = await session.App.Get<TeamService>().GetTeamByIdAsync(session.TeamId, forceUpdate: true);
		await session.App.GoToAsync("/schedule", SchedulesQueryProperty.Create(team));
		var page = await session.App.WaitForPageAsync<SchedulesPage>();
		// The page can appear before its calendar view model is set, and every caller reads
		// CalendarViewModel right away.
		await session.App.WaitUntilAsync(() => page.CalendarViewModel != null, "the calendar");
		return page;
	}

	// The page's calendar, once the page is shown and its view has its handler.
	static ScheduleView Calendar(SchedulesPage page) => (((Microsoft.Maui.IView)page.FindByName("nativeScheduleView")).Handler as ScheduleViewHandler)?.PlatformView;

	// The events the calendar's selected day (the carousel's middle page) shows.
	static List<EventWrapper> Shown(SchedulesPage page)
	{
		// The carousel view and each slide's data source are not public, so both are read through
		// reflection. A rename of either member makes GetProperty or GetField return null, and the
		// null-forgiving operator then fails at once.
		const System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		var carousel = (UIKit.UICollectionView)typeof(ScheduleView).GetProperty("carouselCollectionView", hidden)!.GetValue(Calendar(page));
		// Item 1 of section 0 is the middle of the carousel's slides. The cell is null when it is
		// not on screen, and the method then returns an empty list rather than throwing.
		var cell = carousel.CellForItem(Foundation.NSIndexPath.FromItemSection(1, 0));
		var source = cell == null ? null : (LanvaNix.Platforms.iOS.Schedules.Calendar.Cells.ScheduleDayCollectionViewSource)typeof(LanvaNix.Platforms.iOS.Schedules.Calendar.Cells.EventCarouselSlideCell).GetField("scheduleDayCollectionViewSource", hidden)!.GetValue(cell);
		return source?.Items?.OfType<EventWrapper>().ToList() ?? [];
	}

	// Chooses a day on the calendar, once it shows its first days (as a user can), and waits until it shows these titles.
	static async Task DayAsync(AppHost app, SchedulesPage page, DateTime day, params string[] expected)
	{
		// CarouselDays is null until the native calendar has laid out its first days, and changing
		// the date before that would go unseen.
		await app.WaitUntilAsync(() => Calendar(page)?.CarouselDays != null, "the calendar's days");
		// The date change runs on the UI thread, where the calendar's views live.
		await app.OnUiAsync(() => page.CalendarViewModel.ChangeSelectedDate(day, false));
		// Both checks are needed. The middle day must already be the chosen one, or an earlier
		// day's list could match by chance, and the titles must match in order. With no expected
		// titles, this waits for an empty day.
		await app.WaitUntilAsync(() => Calendar(page).CarouselDays[1].Date.Date == day.Date
			&& Shown(page).Select(e => e.Title).SequenceEqual(expected), $"{string.Join(", ", expected)} on {day:d}");
	}

	// "+ Event" on the team schedule's tab bar, then the action sheet's choice.
	static async Task OpenAddAsync(Session session, string choice)
	{
		// The + Event action appears only after the tab bar is built, which can lag behind the
		// page's view model.
		var schedule = (await TeamSchedulePageAsync(session)).ViewModel;
		await session.App.WaitUntilAsync(() => schedule.TabBarItems?.ActionItems.Any(i => i.ActionItemTitle == AppResources.Event) == true, "the + Event action");
		// The answer is registered before the command runs, because the command raises the action
		// sheet that the answer is meant for.
		session.App.Answer(choice);
		await session.App.OnUiAsync(() => schedule.TabBarItems.ActionItems.Single(i => i.ActionItemTitle == AppResources.Event).ActionItemCommand.Execute(null));
	}

	/// <summary>
	/// Waits until the form has its preset time zone and month days, since tests read the preset
	/// zone and set the dates right after this returns.
	/// </summary>
	static async Task<ManageEventViewModel> EventFormAsync(AppHost app)
	{
		var form = await app.ViewModelAsync<ManageEventPage, ManageEventViewModel>();
		await app.WaitUntilAsync(() => form.TimeZoneViewItem?.TimeZone != null && form.MonthDaysList != null, "the time zone preset");
		return form;
	}

	// Event details, opened as the schedule's event cell opens them.
	async Task<EventDetailsViewModel> DetailsAsync(Session session, DateTime day, string title)
	{
		// Goes through the schedule exactly as a user would: open it, pick the day, and tap the
		// one event shown there. Single() fails if the day does not show exactly one event.
		var page = await TeamSchedulePageAsync(session);
		await DayAsync(session.App, page, day, title);
		await session.App.OnUiAsync(() => Shown(page).Single().OnEventTapped());
		var details = await session.App.ViewModelAsync<EventDetailsPage, EventDetailsViewModel>();
		// Waits for both the content and the tab bar, since later steps tap Edit on the tab bar.
		await session.App.WaitUntilAsync(() => details.Items?.Count > 0 && details.TabBarItems != null, "the event details");
		return details;
	}

	/// <summary>
	/// Runs the first action whose title matches, on the UI thread. First() throws if no action has
	/// that title.
	/// </summary>
	static Task TapAsync(AppHost app, TabBarActionModel bar, string title) =>
		app.OnUiAsync(() => bar.ActionItems.First(i => i.ActionItemTitle == title).ActionItemCommand.Execute(null));


	/// <summary>
	/// The backend's copy of this team's event with the given title. Single() fails when none or
	/// more than one event has that title, so callers use titles that are unique in the test.
	/// </summary>
	JsonObject Stored(Session session, string title) => server.Store.Where("events", "teamId", session.TeamId).Single(e => ServerJson.S(e, "title") == title);

	[Fact]
	public async Task E1_the_schedules_tab_and_the_team_schedule_show_events_on_their_days_and_filter_them()
	{
		// A new coach and team for this test alone, so event counts on the shared server start
		// from zero.
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		await EventAsync(session, "Practice", Day(1, 18));
		await EventAsync(session, "Team dinner", Day(2, 19));

		// The Schedules tab on home is a second calendar page, separate from the team schedule
		// opened further down.
		await app.GoToAsync("//home/schedules");
		var mine = await app.WaitForPageAsync<SchedulesPage>();
		await app.WaitUntilAsync(() => mine.CalendarViewModel != null, "the calendar");
		// The Day(1, 0) day is tomorrow, which shows the 18:00 practice.
		await DayAsync(app, mine, Day(1, 0), "Practice");
		await app.OnUiAsync(() => mine.CalendarViewModel.MoveDay(ScrollDirection.Forward));
		await app.WaitUntilAsync(() => Shown(mine).Select(e => e.Title).SequenceEqual(["Team dinner"]), "the next day");
		// The selected day moves from day 2 to day 9, and then the month moves forward. The label
		// shows the month after day 9's month, but the selected date stays at day 9, as checked
		// next.
		await app.OnUiAsync(() => mine.CalendarViewModel.MoveWeek(ScrollDirection.Forward));
		await app.OnUiAsync(() => mine.CalendarViewModel.MoveMonth(ScrollDirection.Forward));
		await app.WaitUntilAsync(() => mine.CalendarViewModel.CalendarLabelText == $"{Day(9, 0).AddMonths(1):MMMM yyyy}", "the next month");
		Assert.Equal(Day(9, 0).Date, mine.CalendarViewModel.SelectedDate.Date);

		var team = await TeamSchedulePageAsync(session);
		await DayAsync(app, team, Day(2, 0), "Team dinner");
		// Only two days carry markers, the days of the two seeded events, one and two days ahead.
		Assert.Equal(2, Calendar(team).MonthDays.Count(d => d.DayMarkerCount > 0));

		// A day's load that a newer one cancelled (a day shown before) puts nothing in the day's list, not even "Loading".
		var staleShown = 0;
		// The token is already cancelled, so this stands in for a day load that a newer one has
		// replaced. The callback counts any list it would have shown, and the half-second wait
		// gives a late callback time to run.
		await app.OnUiAsync(() => Calendar(team).CarouselDays[0].UpdateEvents(Calendar(team).CarouselDays[0], _ => staleShown++, new CancellationToken(true), false));
		await Task.Delay(500);
		await app.OnUiAsync(() => Assert.Equal(0, staleShown));

		// The answer picks the games filter from the sheet that OnFilterTapped raises.
		app.Answer(AppResources.FilterByGames);
		await app.OnUiAsync(() => team.CalendarViewModel.OnFilterTapped());
		await app.WaitUntilAsync(() => team.CalendarViewModel.Filter == CalendarFilterType.Games, "the games filter");
		// No titles are passed, because the seeded items are events and not games, so the filtered
		// day must show nothing.
		await DayAsync(app, team, Day(2, 0));
	}

	[Fact]
	public async Task E2_E3_E9_event_details_show_the_event_take_rsvps_share_it_and_open_its_location()
	{
		// The event is seeded with a location so that the details page has a location item to
		// open.
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		var ev = await EventAsync(session, "Practice", Day(1, 18), "Riverside Park");
		var details = await DetailsAsync(session, Day(1, 0), "Practice");

		Assert.Equal("Tigers U12", details.TeamName);
		Assert.Equal("Practice", details.Items.OfType<EventHeaderViewItem>().Single().Title);
		var me = details.Items.OfType<EventAttendeeItem>().Single();
		await app.OnUiAsync(() => me.SelectResponseOptionYesCommand.Execute(null));
		await app.WaitUntilAsync(() => me.Attendee.Response == "yes", "my yes");
		// The RSVP is checked in the stored event as well, on its first attendee, so the tap must
		// have reached the backend.
		Assert.Equal("yes", ServerJson.S((JsonObject)((JsonArray)Stored(session, "Practice")["eventAttendees"])[0], "response"));

		// Captures the console text that the share action writes, waiting for its marker, and
		// checks that the text names the event.
		var shared = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => details.TabBarItems.ActionItems[0].ActionItemCommand.Execute(null)), "[share]");
		Assert.Contains("Practice", shared);
		// Opening the location writes the maps query for the seeded address; the test checks the
		// exact line.
		var opened = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => details.Items.OfType<EventLocationViewItem>().Single().Command.Execute(null)), "[open]");
		Assert.Contains("[open] http://maps.apple.com/?q=100+River+Rd", opened);

		// From the schedule's RSVP bubble: no.
		var page = await TeamSchedulePageAsync(session);
		await DayAsync(app, page, Day(1, 0), "Practice");
		// The second RSVP path goes through the schedule's bubble and the page's attendee sheet,
		// not the details page.
		await app.OnUiAsync(() => Shown(page).Single().OnRsvpTapped());
		await app.WaitUntilAsync(() => page.ViewModel.SelectedAttendees?.Count == 1, "the RSVP sheet");
		await app.OnUiAsync(() => page.ViewModel.SelectedAttendees[0].SelectResponseOptionNoCommand.Execute(null));
		// Waits for the backend first and then for the schedule's own copy of the event, since the
		// two update separately.
		await app.WaitUntilAsync(() => ServerJson.S((JsonObject)((JsonArray)Stored(session, "Practice")["eventAttendees"])[0], "response") == "no", "the no in the backend");
		await app.WaitUntilAsync(() => Shown(page).Single().Attendees.Single().Response == EventAttendeeResponse.No, "the no on the schedule");
		// The stored id still matches the seeded event, so the RSVPs changed the event in place
		// rather than creating a new one.
		Assert.Equal(ev.Id, ServerJson.S(Stored(session, "Practice"), "id"));
	}

	[Fact]
	public async Task E4_E5_the_rsvps_tab_lists_players_and_staff_and_a_reminder_is_sent()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Adds one player to the roster, so the team has a player and the coach as staff.
		await app.Get<RosterService>().AddRosteredPersonaAsync(new RosteringPersonaRequest { RosterId = session.TeamId, RosterRole = "player", Name = "Bo Park" });
		await EventAsync(session, "Practice", Day(1, 18));
		var details = await DetailsAsync(session, Day(1, 0), "Practice");

		await app.OnUiAsync(() => details.SwitchTabCommand.Execute("Rsvps"));
		// The Rsvps tab first lists everyone: the added player and the coach, which makes two.
		await app.WaitUntilAsync(() => details.Items.OfType<EventAttendeeItem>().Count() == 2, "everyone's RSVP");
		// Each role filter rebuilds Items, and the wait after it checks that exactly one name is
		// left for that role.
		await app.OnUiAsync(() => details.LoadRsvpsItems(RosterRole.Player));
		await app.WaitUntilAsync(() => details.Items.OfType<EventAttendeeItem>().Select(a => a.Attendee.Name).SequenceEqual(["Bo Park"]), "the players");
		await app.OnUiAsync(() => details.LoadRsvpsItems(RosterRole.Staff));
		await app.WaitUntilAsync(() => details.Items.OfType<EventAttendeeItem>().Select(a => a.Attendee.Name).SequenceEqual(["Ana Lee"]), "the staff");

		await app.OnUiAsync(() => details.Items.OfType<EventRsvpSummaryViewItem>().Single().SendReminderCommand.Execute(null));
		var reminder = await app.ViewModelAsync<SendRsvpReminderPage, SendRsvpReminderViewModel>();
		await app.OnUiAsync(() =>
		{
			// Only the no-response group is switched on, and the stored reminder is later checked
			// for that value.
			reminder.NoResponseToggleViewItem.Active = true;
			reminder.SendRsvpReminderCommand.Execute(null);
		});
		// The store fills in after the send, so the test waits for the reminder before reading it.
		// Single() also checks that one send made one reminder.
		await app.WaitUntilAsync(() => server.Store.All("rsvp_reminders").Any(), "the reminder in the backend");
		Assert.Contains("no_response", server.Store.All("rsvp_reminders").Single().ToJsonString());
		// After a send the app returns to the details page.
		await app.WaitForPageAsync<EventDetailsPage>();
	}

	[Fact]
	public async Task E6_a_coach_creates_a_single_event_choosing_a_time_zone_and_it_shows_in_the_schedule()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		await OpenAddAsync(session, AppResources.AddEvent);
		var form = await EventFormAsync(app);

		// A new event defaults to the device's time zone.
		Assert.Equal(TimeZoneInfo.Local.Id, form.TimeZoneViewItem.TimeZone.Identifier);
		await app.OnUiAsync(() =>
		{
			form.EventNameViewItem.Value = "Practice";
			form.StartDateTimeViewItem.DateTime = Day(1, 0);
			form.StartDateTimeViewItem.DateTimeSpan = TimeSpan.FromHours(18);
			form.EndDateTimeViewItem.DateTimeSpan = TimeSpan.FromHours(19);
			// Invoking the zone item's Action fills TimeZonesViewItems; the Chicago choice is then
			// picked from that list.
			form.TimeZoneViewItem.Action(form.TimeZoneViewItem);
			form.TimeZonesViewItems.OfType<TimeZoneViewItem>().First(z => z.Value.Identifier == "America/Chicago").SelectItemCommand.Execute(null);
		});
		Assert.Equal("America/Chicago", form.TimeZoneViewItem.TimeZone.Identifier);
		await app.OnUiAsync(() => form.CreateEventCommand.Execute(null));

		var page = await app.WaitForPageAsync<SchedulesPage>();
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Any(), "the event in the backend");
		var stored = Stored(session, "Practice");
		Assert.Equal("America/Chicago", ServerJson.S(stored, "localTimezone"));
		var chicago = TimeZoneInfo.FindSystemTimeZoneById("America/Chicago");
		// The form's 18:00 is read in the chosen zone, not the device's. Unspecified kind makes
		// ConvertTimeToUtc treat the value as Chicago time, so 18:00 in Chicago during daylight
		// time gives 23:00 UTC, which must match the stored start.
		Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(Day(1, 18), DateTimeKind.Unspecified), chicago), ServerJson.Date(ServerJson.S(stored, "startDateTime"))!.Value.ToUniversalTime());
		// Since the schedule shows events in local time, the event is looked for on tomorrow's
		// day.
		await DayAsync(app, page, Day(1, 0), "Practice");
	}

	[Fact]
	public async Task E6_E7_a_weekly_series_is_made_edited_split_and_deleted()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		await OpenAddAsync(session, AppResources.AddEvent);
		var form = await EventFormAsync(app);
		var start = Day(1, 0);
		await app.OnUiAsync(() =>
		{
			form.EventNameViewItem.Value = "Training";
			form.StartDateTimeViewItem.DateTime = start;
			form.StartDateTimeViewItem.DateTimeSpan = TimeSpan.FromHours(17);
			form.EndDateTimeViewItem.DateTimeSpan = TimeSpan.FromHours(18);
			// Opens the frequency picker before the frequency fields are set.
			form.FrequencyViewItem.Action(form.FrequencyViewItem);
			// Index 2 is the choice that the backend later records as weekly, as checked below.
			form.SelectedFrequency = form.FrequencyList[2];
			// Repeats until 20 days after the start. Weekly, that covers days 0, 7 and 14, which
			// gives the three events waited for below.
			form.EndsFrequency = start.AddDays(20);
			// Clears every weekday, so only the start's weekday is set next.
			form.WeekDay01 = form.WeekDay02 = form.WeekDay03 = form.WeekDay04 = form.WeekDay05 = form.WeekDay06 = form.WeekDay07 = false;
		});
		await app.OnUiAsync(() =>
		{
			// Maps DayOfWeek to the form's properties: Monday (1) to WeekDay01 through Saturday
			// (6) to WeekDay06, and Sunday (0) to WeekDay07. A Tuesday start sets WeekDay02.
			typeof(ManageEventViewModel).GetProperty("WeekDay0" + (start.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)start.DayOfWeek))!.SetValue(form, true);
			form.SaveFrequencyCommand.Execute(null);
		});
		// Acknowledges the recurring-event notice that the create raises. AlertsShown counts these
		// notices: one after the create, two after the edit, three after the delete.
		app.Answer(AppResources.Gotit);
		await app.OnUiAsync(() => form.CreateEventCommand.Execute(null));
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Count() == 3, "three weekly events");
		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.StartsWith(AppResources.RecurringEvent + ":")) == 1, "the recurring event notice");
		var series = server.Store.All("event_series").Single(s => ServerJson.S(s, "teamId") == session.TeamId);
		// The series must carry the team's organization id; with no organization this is null on
		// both sides.
		var org = (await app.Get<TeamService>().GetTeamByIdAsync(session.TeamId, forceUpdate: true)).OrgDetails?.Id.ToString();
		Assert.Equal(("weekly", org), (ServerJson.S(series, "frequency"), ServerJson.S(series, "orgId")));
		var page = await app.WaitForPageAsync<SchedulesPage>();
		// Day 7 holds the series' second event, so editing it with this-and-following touches the
		// second and third events but not the first.
		await DayAsync(app, page, start.AddDays(7), "Training");

		// Edit this and the following events.
		await app.OnUiAsync(() => Shown(page).Single().OnEventTapped());
		var details = await app.ViewModelAsync<EventDetailsPage, EventDetailsViewModel>();
		await app.WaitUntilAsync(() => details.TabBarItems != null, "the event details");
		await TapAsync(app, details.TabBarItems, AppResources.Edit);
		var edit = await EventFormAsync(app);
		await app.WaitUntilAsync(() => edit.EventSerie != null && edit.EventNameViewItem.Value == "Training", "the series in the form");
		// Two answers are queued in order: the scope choice first, then the acknowledgement of the
		// notice.
		app.Answer(AppResources.ThisAndFollowingEvents);
		app.Answer(AppResources.Gotit);
		await app.OnUiAsync(() =>
		{
			edit.EventNameViewItem.Value = "Late training";
			edit.CreateEventCommand.Execute(null);
		});
		// Two events renamed: the one from day 7 and the one from day 14. The day 0 event keeps
		// its old title, and the test later finds it by that title.
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Count(e => ServerJson.S(e, "title") == "Late training") == 2, "the edited series");

		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.StartsWith(AppResources.RecurringEvent + ":")) == 2, "the recurring event notice");

		// Turn one event of the series into a single event, then delete the series.
		var third = server.Store.Where("events", "teamId", session.TeamId).OrderBy(e => ServerJson.Date(ServerJson.S(e, "startDateTime"))).Last();
		// Goes straight to the edit form with the event as the calendar service returns it, not
		// through the schedule.
		await app.GoToAsync("/create_edit_event", ManageEventQueryProperty.Create(await app.Get<CalendarService>().GetCalendarEventByIdAsync(session.TeamId, ServerJson.S(third, "id"))));
		var one = await EventFormAsync(app);
		await app.WaitUntilAsync(() => one.EventSerie != null, "the series");
		app.Answer(AppResources.ThisEvent);
		// Saving with the this-event scope detaches it, which leaves exactly one event without a
		// series id.
		await app.OnUiAsync(() => one.CreateEventCommand.Execute(null));
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Count(e => ServerJson.S(e, "eventSeriesId") == null) == 1, "a single event");

		var first = server.Store.Where("events", "teamId", session.TeamId).Single(e => ServerJson.S(e, "title") == "Training");
		await app.GoToAsync("/create_edit_event", ManageEventQueryProperty.Create(await app.Get<CalendarService>().GetCalendarEventByIdAsync(session.TeamId, ServerJson.S(first, "id"))));
		var delete = await EventFormAsync(app);
		await app.WaitUntilAsync(() => delete.EventSerie != null, "the series");
		// Deleting from the first event with this-and-following removes every event still in the
		// series; the detached single event is not in it.
		app.Answer(AppResources.ThisAndFollowingEvents);
		app.Answer(AppResources.Gotit);
		await app.OnUiAsync(() => delete.DeleteItemCellViewItem.Action(delete.DeleteItemCellViewItem));
		await app.WaitUntilAsync(() => !server.Store.Where("events", "teamId", session.TeamId).Any(e => ServerJson.S(e, "eventSeriesId") != null), "the series deleted");
		await app.WaitUntilAsync(() => app.AlertsShown.Count(a => a.StartsWith(AppResources.RecurringEvent + ":")) == 3, "the recurring event notice");
		await app.WaitForPageAsync<SchedulesPage>();
	}

	[Fact]
	public async Task E7_a_coach_edits_and_deletes_a_single_event()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// A single event, so the edit and the delete below ask no series scope question.
		await EventAsync(session, "Practice", Day(1, 18));
		var details = await DetailsAsync(session, Day(1, 0), "Practice");
		await TapAsync(app, details.TabBarItems, AppResources.Edit);
		var form = await EventFormAsync(app);
		await app.WaitUntilAsync(() => form.EventNameViewItem.Value == "Practice", "the event in the form");
		await app.OnUiAsync(() =>
		{
			form.EventNameViewItem.Value = "Scrimmage";
			// Only the date moves, to the day after, and the start hour is kept; the schedule
			// checks below rely on that.
			form.StartDateTimeViewItem.DateTime = Day(2, 0);
			form.CreateEventCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => ServerJson.S(server.Store.Where("events", "teamId", session.TeamId).Single(), "title") == "Scrimmage", "the edit in the backend");
		// The open details page refreshes itself after the save.
		await app.WaitUntilAsync(() => details.Items?.OfType<EventHeaderViewItem>().SingleOrDefault()?.Title == "Scrimmage", "the edit on the details page");

		// The schedule moves the event to its new day.
		await app.GoToAsync("..");
		var page = await app.WaitForPageAsync<SchedulesPage>();
		// The old day must now be empty, and the new day must show the renamed event.
		await DayAsync(app, page, Day(1, 0));
		await DayAsync(app, page, Day(2, 0), "Scrimmage");
		details = await DetailsAsync(session, Day(2, 0), "Scrimmage");

		await TapAsync(app, details.TabBarItems, AppResources.Edit);
		form = await EventFormAsync(app);
		// Confirms the delete prompt that the delete action raises.
		app.Answer(AppResources.Delete);
		await app.OnUiAsync(() => form.DeleteItemCellViewItem.Action(form.DeleteItemCellViewItem));
		await app.WaitUntilAsync(() => !server.Store.Where("events", "teamId", session.TeamId).Any(), "the event deleted");
		await app.WaitForPageAsync<SchedulesPage>();
	}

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

		// The feed address the app should open or copy for this team.
		var feed = $"{server.Url}/ical/v3/calendar/ical?team_ids={session.TeamId}";
		// The device calendar choice opens the feed address after an empty prefix; the Google
		// choice opens it wrapped in Google Calendar's add link.
		foreach (var (choice, line) in new[] { (subscribe.DeviceCalendarType, "[open] "), (AppResources.GoogleCalendar, "[open] https://calendar.google.com/calendar/u/0/r?cid=") })
		{
			var output = await AppHost.ConsoleOfAsync(() => app.OnUiAsync(() => subscribe.SubscribeToCalendarCommand.Execute(choice)), "[open]");
			Assert.Contains(line + feed, output);
		}
		// The other-calendar choice opens nothing; it copies the feed to the clipboard, which is
		// checked next.
		await app.OnUiAsync(() => subscribe.SubscribeToCalendarCommand.Execute(AppResources.OtherCalendar));
		await app.WaitUntilAsync(async () => (await Clipboard.Default.GetTextAsync())?.EndsWith($"?team_ids={session.TeamId}") == true, "the feed on the clipboard");
	}

	static async Task<ManageGameViewModel> GameFormAsync(AppHost app)
	{
		var form = await app.ViewModelAsync<ManageGamePage, ManageGameViewModel>();
		// The form is ready once opponents are loaded, which can be an empty list, and the zone is
		// set.
		await app.WaitUntilAsync(() => form.OpponentOptions != null && form.TimeZoneViewItem.TimeZone != null, "the game form");
		return form;
	}

	[Fact]
	public async Task F1_F2_F3_a_coach_creates_a_game_adding_an_opponent_scores_it_edits_and_deletes_it()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		await OpenAddAsync(session, AppResources.AddGame);
		var form = await GameFormAsync(app);
		// A new team has no opponents yet, so the first one is added from this form.
		Assert.Empty(form.OpponentOptions);
		await app.OnUiAsync(() => form.AddOpponent("Owls"));
		await app.WaitUntilAsync(() => form.OpponentOptions.Count == 1, "the new opponent");
		await app.OnUiAsync(() =>
		{
			// Picks the new opponent by its team id, which is also the id of the opponents row
			// checked below.
			form.OpponentSelectedCommand.Execute(form.OpponentOptions[0].Team.Id);
			form.IsHome = true;
			form.StartDateTimeViewItem.DateTime = Day(1, 0);
			form.StartDateTimeViewItem.DateTimeSpan = TimeSpan.FromHours(10);
			// The game lasts 90 minutes, and players arrive 30 minutes before the start.
			form.DurationSelected(90);
			form.ArrivalTimeSelected(30);
			form.UniformViewItem.Value = "Red kit";
			form.TeamNotesViewItem.Value = "Bring water";
			form.CreateGameCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => server.Store.Where("events", "teamId", session.TeamId).Any(), "the game in the backend");
		Assert.Equal("Owls", ServerJson.S(server.Store.Find("opponents", form.OpponentOptions[0].Team.Id), "name"));
		var page = await app.WaitForPageAsync<SchedulesPage>();
		// The title joins the two teams with "vs" because the game is at home; the edit below
		// makes it an away game with "at".
		await DayAsync(app, page, Day(1, 0), "Tigers U12 vs Owls");

		// A second game picks the existing opponent.
		await app.GoToAsync("/create_edit_game", ManageGameQueryProperty.Create(team: page.ViewModel.Team, SelectedDate: Day(2, 0)));
		var second = await GameFormAsync(app);
		// The opponent added earlier is now the only option, so it is reused and not made again.
		Assert.Equal("Owls", Assert.Single(second.OpponentOptions).TeamName);

		// Score it: in progress, then final; event details show the score and the status.
		await app.GoToAsync("..");
		await DayAsync(app, page, Day(1, 0), "Tigers U12 vs Owls");
		await app.OnUiAsync(() => Shown(page).Single().OnEventTapped());
		var details = await app.ViewModelAsync<EventDetailsPage, EventDetailsViewModel>();
		await app.WaitUntilAsync(() => details.Items?.OfType<EventHeaderViewItem>().Any() == true, "the game's details");
		// Arrive-by is the start minus the arrival time: 10:00 minus 30 minutes is shown as 9:30
		// AM, in the resource's format.
		Assert.Equal(string.Format(AppResources.Arriveby, $"{Day(1, 10).AddMinutes(-30):h:mm tt}"), details.Items.OfType<EventHeaderViewItem>().Single().ArriveBy);
		// Uniform and notes come back as information cells, in that order, leaving out the
		// location cell.
		Assert.Equal(["Red kit", "Bring water"], details.Items.OfType<InformationCellModel>().Where(i => i.Title != AppResources.Location).Select(i => i.Information));
		// Two passes: in progress at 1-0, then final at 3-1. Each pass saves through the score
		// form and checks the summary tab.
		foreach (var (status, us, them) in new[] { (EventGameStatus.InProgress, 1, 0), (EventGameStatus.Final, 3, 1) })
		{
			// The tab bar is rebuilt after each save, so the Score action is waited for again each
			// pass.
			await app.WaitUntilAsync(() => details.TabBarItems?.ActionItems.Any(i => i.ActionItemTitle == AppResources.Score) == true, "the Score action");
			await TapAsync(app, details.TabBarItems, AppResources.Score);
			var score = await app.ViewModelAsync<ScoreGamePage, ScoreGameViewModel>();
			await app.WaitUntilAsync(() => score.Team1 != null, "the score form");
			await app.OnUiAsync(() =>
			{
				score.SelectedStatus = status.EventGameStatusToString();
				score.Team1.Score = us;
				score.Team2.Score = them;
				score.SaveScoreCommand.Execute(null);
			});
			await app.WaitForPageAsync<EventDetailsPage>();
			await app.WaitUntilAsync(() => details.ShowSummary && details.TabBarItems != null, "the summary tab");
			await app.OnUiAsync(() => details.SwitchTabCommand.Execute("Summary"));
			// The summary's first item shows the score as "us - them", for example "3 - 1", and
			// the same status text that was saved.
			await app.WaitUntilAsync(() => details.Items?.FirstOrDefault() is GameSummaryScoreViewItem s && s.Score == $"{us} - {them}"
				&& s.GameStatus == status.EventGameStatusToString(), $"the {status} score");
		}
		// Only one event exists, because the second form was never saved. The final status is
		// stored as completed, and team 1 is stored as the home team.
		var scored = (JsonObject)server.Store.Where("events", "teamId", session.TeamId).First()["gameDetails"];
		Assert.Equal(("completed", "true"), (ServerJson.S(scored, "status"), ServerJson.S((JsonObject)scored["team1"], "isHomeTeam")));

		await TapAsync(app, details.TabBarItems, AppResources.Edit);
		var edit = await GameFormAsync(app);
		await app.OnUiAsync(() =>
		{
			edit.IsHome = false;
			edit.EditGameCommand.Execute(null);
		});
		await app.WaitUntilAsync(() => details.Items?.OfType<EventHeaderViewItem>().FirstOrDefault()?.Title == "Tigers U12 at Owls", "the edited game");
		// Changing home to away keeps the uniform among the event's stored principals.
		Assert.Contains("\"uniform\":\"Red kit\"", server.Store.Where("events", "teamId", session.TeamId).First()["principals"]!.ToJsonString());
		await TapAsync(app, details.TabBarItems, AppResources.Edit);
		edit = await GameFormAsync(app);
		app.Answer(AppResources.Delete);
		// Deleting a game goes through DeleteGame with its own delete item, after the queued
		// confirmation.
		await app.OnUiAsync(() => edit.DeleteGame(edit.DeleteGameViewItem));
		await app.WaitUntilAsync(() => !server.Store.Where("events", "teamId", session.TeamId).Any(), "the game deleted");
		await app.WaitForPageAsync<SchedulesPage>();
	}

	[Fact]
	public async Task G1_G2_a_venue_and_sub_venue_or_a_searched_address_come_back_to_the_event()
	{
		using var session = await Session.CoachAsync(server);
		var app = session.App;
		// Seeds an example venue and its sub-venue by their example ids.
		var venue = server.ExampleSeed("venues", "40");
		server.ExampleSeed("subvenues", "41");
		// Ties the team to the venue's organization so the location search lists that venue.
		// DeepClone is needed because a System.Text.Json node that already has a parent cannot be
		// added to another object.
		server.Store.Find("teams", session.TeamId)["orgDetails"] = new JsonObject { ["id"] = venue["orgId"]!.DeepClone(), ["name"] = "Springfield FC" };
		// A stored place that the address search can find by name.
		server.Store.Add("places", JsonNode.Parse("""{ "placeId": "place-g2", "name": "Lakeside Gym", "formattedAddress": "5 Lake St, Shelbyville", "geometry": { "location": { "lat": 40.1, "lng": -75.2 } } }""")!.AsObject());
		await OpenAddAsync(session, AppResources.AddEvent);
		var form = await EventFormAsync(app);

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		var search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		await app.WaitUntilAsync(() => search.Items?.OfType<SELocationsViewItem>().Any() == true, "the organization's venues");
		// Choosing the organization's only venue leads to its sub-venues.
		await app.OnUiAsync(() => search.Items.OfType<SELocationsViewItem>().Single().Command.Execute(null));
		await app.WaitUntilAsync(() => search.Subvenues?.Count == 1, "the sub-venues");
		await app.OnUiAsync(() => search.Subvenues[0].SelectItemCommand.Execute(null));
		await app.WaitForPageAsync<ManageEventPage>();
		// Choosing the sub-venue returns to the form and fills in the venue name, the sub-venue as
		// details, and the address, all from the seeded data.
		await app.WaitUntilAsync(() => (form.LocationName, form.LocationDetails, form.LocationAddress) == ("Riverside Park", "Field 2", "100 River Rd, Springfield"), "the venue on the form");

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		await app.WaitUntilAsync(() => search.Items?.Count > 0, "the venues");
		await app.OnUiAsync(() => search.Items.OfType<SELocationsViewItem>().Single().Command.Execute(null));
		await app.WaitUntilAsync(() => search.Subvenues?.Count == 1, "the sub-venues");
		// The answer is the name typed at the prompt that AddSubVenueCommand raises; the new
		// sub-venue then becomes the form's details.
		app.Answer("Bench 3");
		await app.OnUiAsync(() => search.AddSubVenueCommand.Execute(null));
		await app.WaitForPageAsync<ManageEventPage>();
		await app.WaitUntilAsync(() => form.LocationDetails == "Bench 3", "the added sub-venue on the form");

		await app.OnUiAsync(() => form.SelectLocationCommand.Execute(null));
		search = await app.ViewModelAsync<LocationSearchPage, LocationSearchViewModel>();
		// A free-text search gives address predictions instead of the organization's venues.
		await app.OnUiAsync(() => search.PerformSearch("Lakeside"));
		await app.WaitUntilAsync(() => search.Items?.OfType<GooglePredictionViewItem>().Any() == true, "the address found");
		await app.OnUiAsync(() => search.Items.OfType<GooglePredictionViewItem>().Single().Command.Execute(null));
		// A prediction opens a place details page, and choosing there sends the place back to the
		// form.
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
		// The name of the searched place is what gets saved as the event's location.
		Assert.Equal("Lakeside Gym", ServerJson.S(Stored(session, "Open gym"), "locationName"));
	}
}

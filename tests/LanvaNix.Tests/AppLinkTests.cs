/*
 * Checks that the link parser maps web and app-scheme URLs to a link kind plus named path values
 * and refuses everything else. It also checks that the push service turns a raw payload dictionary
 * into a typed message chosen by its msg_type. Every check goes through a Try method, so a case
 * passes only when the bool result and the out value agree.
 */
using LanvaNix.Services.AppLinks;
using LanvaNix.Services.AppLinks.Impl;
using LanvaNix.Services.AppLinks.Models;
using LanvaNix.Services.Notifications;
using LanvaNix.Services.Notifications.Messages;

namespace LanvaNix.Tests;

// Opening a link (job O1-O3) starts with reading it: each route pattern gives its kind and path values.
public class AppLinkTests
{
	/// <summary>
	/// One static parser serves every row and test, which holds only as long as parsing keeps no
	/// state between calls.
	/// </summary>
	static readonly AppLinkParser parser = new();

	[Theory]
	[InlineData("/", LinkType.App, "")]
	[InlineData("/account", LinkType.Account, "")]
	[InlineData("/account/activate/ab12", LinkType.AccountActivation, "Token=ab12")]
	[InlineData("/magic_links/cd34", LinkType.MagicLink, "Token=cd34")]
	[InlineData("/team/42", LinkType.Team, "TeamId=42")]
	[InlineData("/team/42/chats/7", LinkType.Chat, "TeamId=42;ChatId=7")]
	[InlineData("/team/42/events/9", LinkType.Event, "TeamId=42;EventId=9")]
	[InlineData("/teams/42/schedule/events/9", LinkType.Event, "TeamId=42;EventId=9")]
	[InlineData("/team/42/game/5", LinkType.Game, "TeamId=42;GameId=5")]
	[InlineData("/teams/42/schedule/games/5/", LinkType.Game, "TeamId=42;GameId=5")]
	[InlineData("/report-problem", LinkType.ReportProblem, "")]
	[InlineData("/user-schedule?from=mail", LinkType.UserSchedule, "")]
	public void Each_route_pattern_is_read(string path, LinkType type, string values)
	{
		// Each row gives a path under BaseUrl, the kind it must yield and its parameters as
		// Key=Value joined by ';', where an empty string means none. The plural teams/…/schedule
		// forms must read like the short team forms, a trailing slash is accepted, and a query
		// string adds no parameters.
		Assert.True(parser.TryParseUri(new Uri(AppLinkBuilder.BaseUrl + path), out var link));
		Assert.Equal(type, link.Type);
		// The join follows the order in which Parameters enumerates, so the expected string pins
		// that order too: '/team/42/chats/7' must give 'TeamId=42;ChatId=7', not the reverse.
		Assert.Equal(values, string.Join(";", link.Parameters.Select(p => $"{p.Key}={p.Value}")));
	}

	[Fact]
	public void The_app_scheme_and_the_shared_links_are_read()
	{
		// With the custom scheme, Uri puts 'team' in the host and '/42/chats/42' in the path, yet
		// the parser must still see a chat link.
		Assert.True(parser.TryParseUri(new Uri("lanvanix://team/42/chats/42"), out var chat));
		Assert.Equal(LinkType.Chat, chat.Type);

		// A round trip through the builder, so builder and parser must agree on the route and on
		// the names TeamId and EventId.
		Assert.True(parser.TryParseUri(new Uri(AppLinkBuilder.GetEventDetailsUri("42", "9")), out var ev));
		Assert.Equal(("42", "9"), (ev.Parameters["TeamId"], ev.Parameters["EventId"]));
	}

	[Theory]
	[InlineData("https://elsewhere.example/team/42")]
	[InlineData("ftp://app.lanvanix.example/team/42")]
	[InlineData("https://app.lanvanix.example/team")]
	[InlineData("https://app.lanvanix.example/team/42/chats")]
	[InlineData("https://app.lanvanix.example/teams/42")]
	[InlineData("https://app.lanvanix.example/team/42/photos/1")]
	public void Other_links_are_refused(string url)
	{
		// Refused are a foreign host, a non-https scheme, a route missing its id, a chats route
		// without a chat id, plural teams without the schedule segment, and an unknown
		// sub-resource; on refusal the out link must be null.
		Assert.False(parser.TryParseUri(new Uri(url), out var link));
		Assert.Null(link);
	}

	// A push (job O5) is read by its msg_type into the message class that names what it opens.
	[Theory]
	[InlineData("event_create", typeof(EventPushNotificationMessage))]
	[InlineData("EVENT_UPDATE", typeof(EventPushNotificationMessage))]
	[InlineData("event_attendee_remind", typeof(EventReminderPushNotificationMessage))]
	[InlineData("event_series_update", typeof(EventSeriesPushNotificationMessage))]
	[InlineData("games_update", typeof(GamesPushNotificationMessage))]
	[InlineData("photos_create", typeof(PhotoPushNotificationMessage))]
	[InlineData("videos_create", typeof(VideoPushNotificationMessage))]
	[InlineData("news_create", typeof(NewsPushNotificationMessage))]
	[InlineData("messages_create", typeof(MessageCreatedPushNotificationMessage))]
	[InlineData("channel_added", typeof(ChannelAddedPushNotificationMessage))]
	[InlineData("users", typeof(UserPushNotificationMessage))]
	[InlineData("user_favorite_team_delete", typeof(FavoritesPushNotificationMessage))]
	[InlineData("sfmc", typeof(SFMCPushNotificationMessage))]
	[InlineData("poll_create", typeof(UnknownPushNotificationMessage))]
	public void Each_push_type_is_read_as_its_message(string type, Type expected)
	{
		// resource_id is the int 9 while the other ids are strings, so the assert below checks
		// that it comes out as the string "9". The rows also show that msg_type matching ignores
		// case and that an unlisted type still succeeds as the unknown message.
		var payload = new Dictionary<object, object> { ["msg_type"] = type, ["team_id"] = "42", ["resource_id"] = 9, ["channel_id"] = "42" };

		Assert.True(new PushMessageService().TryHandlePushMessage(payload, out var message));
		Assert.IsType(expected, message);
		Assert.Equal("9", message.ResourceId);
		// IsSubclassOf is true only for classes derived from TeamPushNotificationMessage; for
		// those, team_id "42" must come through, and for the rest both the as-cast and the
		// expectation are null.
		Assert.Equal(expected.IsSubclassOf(typeof(TeamPushNotificationMessage)) ? "42" : null, (message as TeamPushNotificationMessage)?.TeamId);
	}

	[Fact]
	public void A_push_without_a_type_is_refused()
	{
		var service = new PushMessageService();
		Exception error = null;
		// The handler keeps the exception, so the test can see that the failure was reported and
		// not only signalled by the false return.
		service.MessageError += (_, e) => error = e;

		Assert.False(service.TryHandlePushMessage(new Dictionary<object, object> { ["title"] = "Hi" }, out var message));
		Assert.Null(message);
		Assert.NotNull(error);
	}
}

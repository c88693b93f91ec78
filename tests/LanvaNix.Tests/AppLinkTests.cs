using LanvaNix.Services.AppLinks;
using LanvaNix.Services.AppLinks.Impl;
using LanvaNix.Services.AppLinks.Models;

namespace LanvaNix.Tests;

// Opening a link (job O1-O3) starts with reading it: each route pattern gives its kind and path values.
public class AppLinkTests
{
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
		Assert.True(parser.TryParseUri(new Uri(AppLinkBuilder.BaseUrl + path), out var link));
		Assert.Equal(type, link.Type);
		Assert.Equal(values, string.Join(";", link.Parameters.Select(p => $"{p.Key}={p.Value}")));
	}

	[Fact]
	public void The_app_scheme_and_the_shared_links_are_read()
	{
		Assert.True(parser.TryParseUri(new Uri("lanvanix://team/42/chats/42"), out var chat));
		Assert.Equal(LinkType.Chat, chat.Type);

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
		Assert.False(parser.TryParseUri(new Uri(url), out var link));
		Assert.Null(link);
	}
}

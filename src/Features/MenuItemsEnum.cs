/*
 * Sections of the team menu, from schedule and roster to gallery and news.
 */
namespace LanvaNix.Features;

public enum MenuItemsEnum
{
    Schedule,
    Roster,
    Chat,
    Messages,
    Standings,
    Stats,
    Gallery,
    News,
}

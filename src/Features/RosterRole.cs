/*
 * A roster member is either a player or staff.
 */
namespace LanvaNix.Features;

public enum RosterRole
{
    Player,
    Staff,
}

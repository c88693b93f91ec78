/*
 * Three speeds, fast, normal and slow, for a calendar bounce.
 */
namespace LanvaNix.Platforms.iOS.Schedules.Calendar.Utils;

public enum BounceSpeed
{
    Fast,
    Normal,
    Slow
}

/*
 * Classifies a calendar entry as an event or a game, with Unknown otherwise.
 */
namespace LanvaNix.ExtensionMethods;

public enum EventType
{
    Event,
    Game,
    Unknown
}

/*
 * Calendar filter choice: Default, games only, or events only.
 */
namespace LanvaNix.Features;

public enum CalendarFilterType
{
	Default,
	Games,
	Events
}

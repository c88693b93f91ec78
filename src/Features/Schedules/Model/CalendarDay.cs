/*
 * DayType places a day in the previous, current or next range; ScrollDirection moves back, resets
 * or forward.
 */
namespace LanvaNix.Features.Schedules.Model;

public enum DayType { Previous, Current, Next }

public enum ScrollDirection { Back, Reset, Forward }

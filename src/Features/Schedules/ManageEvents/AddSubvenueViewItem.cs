/*
 * Distinct subtype lets the add-location-detail row be recognized by type.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Schedules.ManageEvents;

public class AddSubvenueViewItem : GenericSimpleViewItem
{
}

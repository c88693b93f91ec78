/*
 * Adds a persona id to the stacked avatar cell; the pending and missing-email roster items derive
 * from it.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Roster;

public class RosterActiveMemberItem : PersonaAvatarPrimarySecondaryStackedActionCellModel
{
    public string PersonaId { get; set; }
}

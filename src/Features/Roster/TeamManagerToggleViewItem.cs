/*
 * A radio-button item that exposes a localized message, read from the resources on every get.
 */
using LanvaNix._Common.Cells.Models;
using LanvaNix.Resources.Strings;

namespace LanvaNix.Features.Roster;

public class TeamManagerToggleViewItem : GenericRadioButtonViewItem
{
    public string TeamManagerToggleMessage => AppResources.TeamManagerToggleMessage;
}

/*
 * Adds no members; its distinct type makes HomeItemTemplateSelector pick FanTeamTemplate instead
 * of TeamTemplate.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanvaNix.Services.Model;

namespace LanvaNix.Features;

public class TeamHomeOnlyFanItem : TeamHomeItem
{
    public TeamHomeOnlyFanItem()
    {

    }
}

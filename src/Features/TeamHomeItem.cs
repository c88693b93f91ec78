/*
 * Wraps a TSTeam for a home-list team cell, exposing display values computed from Team along with
 * the cell's commands.
 */
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using LanvaNix._Common.Cells.Models;
using LanvaNix.ExtensionMethods;
using LanvaNix.Services.Model;

namespace LanvaNix.Features;

public class TeamHomeItem : ViewItem
{
    #region Props

    /// <summary>
    /// Set this before any derived property is read: TeamName and Initials dereference it on every
    /// get, so a null Team throws.
    /// </summary>
    public TSTeam Team { get; set; }
    public string TeamName => Team.Name;
    public string ImageUrl => Team.GetTeamImage();
    public string Initials => Team.Name.GetInitials();
    public Color AvatarColor => Team.GetAvatarColor();

    /// <summary>
    /// Calls BuildTagsForTeam again on each read rather than caching the result.
    /// </summary>
    public IList<TagsTeamHomeItem> Tags => Team.BuildTagsForTeam();
    public bool IsAdmin => Team.IsAdmin;
    public bool IsMyTeam => Team.IsMyTeam();
    public bool IsFan => Team.IsFan();
    public AvatarImageComponentModel AvatarImageModel { get; set; }
    /// <summary>
    /// Button visibility follows whether the matching command was assigned; for example, leaving
    /// ShowChatCommand null makes IsChatBtnVisible false.
    /// </summary>
    public bool IsChatBtnVisible => ShowChatCommand is not null;
    public bool IsAddEventBtnVisible => AddEventCommand is not null;

    #endregion

    #region Commands

    public Command ShowMoreOptionCommand { get; set; }
    public Command ShowTeamDetailsCommand { get; set; }
    public Command AddEventCommand { get; set; }
    public Command ShowChatCommand { get; set; }

    #endregion

    public TeamHomeItem()
    {
    }

    public class TagsTeamHomeItem
    {
        public string Title { get; set; }
        public Color Color { get; set; }

        public TagsTeamHomeItem()
        {
        }
    }
}

/*
 * Declares the team list page, whose constructor only loads its XAML layout, along with four
 * message types for the CommunityToolkit messenger; each message wraps a single team or string
 * that receivers read through Value.
 */
using CommunityToolkit.Mvvm.Messaging;
using CommunityToolkit.Mvvm.Messaging.Messages;
using Plugin.MauiMTAdmob;
using Plugin.MauiMTAdmob.Extra;
using LanvaNix._Common;
using LanvaNix._Common.Cells;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Features.Donate;
using LanvaNix.Features.User;
using LanvaNix.Services;
using LanvaNix.Services.Model;

namespace LanvaNix.Features;
public partial class TeamListPage : BaseContentPage
{
    public TeamListPage()
    {
        // Builds the controls declared in the page's XAML; named elements stay null until this
        // call runs.
        InitializeComponent();
    }
}

#region Messages

/// <summary>
/// Carries the team to delete.
/// </summary>
public class TeamListDeleteItemMessage : ValueChangedMessage<TSTeam>
{
    public TeamListDeleteItemMessage(TSTeam value) : base(value)
    {
    }
}

public class TeamListAddItemMessage : ValueChangedMessage<TSTeam>
{
    public TeamListAddItemMessage(TSTeam value) : base(value)
    {
    }
}

public class TeamListUpdateItemMessage : ValueChangedMessage<TSTeam>
{
    public TeamListUpdateItemMessage(TSTeam value) : base(value)
    {
    }
}

/// <summary>
/// Carries a string instead of a team.
/// </summary>
public class UserAvatarUpdateItemMessage : ValueChangedMessage<string>
{
    public UserAvatarUpdateItemMessage(string value) : base(value)
    {
    }
}

#endregion Messages

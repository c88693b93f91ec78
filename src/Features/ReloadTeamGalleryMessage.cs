/*
 * Wraps a boolean reload flag as a toolkit value-changed message.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace LanvaNix.Features;

public class ReloadTeamGalleryMessage : ValueChangedMessage<bool>
{
    public ReloadTeamGalleryMessage(bool reload) : base(reload) { }
}

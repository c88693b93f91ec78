/*
 * Messenger payload carrying a deleted MediaViewItem; receiving gallery view models reload in
 * response.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
using LanvaNix._Common.Cells.Models;
using LanvaNix.Services.Model;


namespace LanvaNix.Features;

public class MediaDeletedMessage : ValueChangedMessage<MediaViewItem>
{
    public MediaDeletedMessage(MediaViewItem value) : base(value)
    {
    }
}

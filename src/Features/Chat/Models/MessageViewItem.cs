/*
 * Wraps a ChatMessage for display. Content reads through to the wrapped message and is null when
 * there is none; whoever builds the item sets the other display fields. Reactions raises change
 * notifications so the view can update it in place. The long-press and image-tap commands call the
 * owner's actions with this item and do nothing when no action is set.
 */
using LanvaNix.Services.Chat;
using LanvaNix._Common.Cells.Models;

namespace LanvaNix.Features.Chat.Models;

/// <summary>A chat message as the chat list shows it.</summary>
public partial class MessageViewItem : ViewItem<ChatMessage>
{
    public string Content => Value?.Content;

    public string SenderName { get; set; }

    [ObservableProperty]
    ReactionsViewItem reactions;

    public string TimeSent { get; set; }

    public Color AvatarColor { get; set; }

    public string AvatarImageURL { get; set; }

    public string AvatarPlaceholderLetters { get; set; }

    public bool IsMyMessage { get; set; }

    public string Thumbnail { get; set; }

    public Action<MessageViewItem> ShowOptionsAction { get; set; }

    public Action<MessageViewItem> ShowAttachedImageAction { get; set; }

    [RelayCommand]
    void LongPress() => ShowOptionsAction?.Invoke(this);

    [RelayCommand]
    void TapImage() => ShowAttachedImageAction?.Invoke(this);
}

/// <summary>The reactions of one chat message.</summary>
public class ReactionsViewItem : ViewItem<List<Reaction>>
{
}

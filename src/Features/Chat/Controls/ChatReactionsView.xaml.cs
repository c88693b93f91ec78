/*
 * Shows a chat message's reactions. The Reactions bindable property holds the ReactionsViewItem
 * the XAML binds to and has no change handler.
 */
using LanvaNix.Features.Chat.Models;

namespace LanvaNix.Features.Chat.Controls;

public partial class ChatReactionsView : ContentView
{
    public static readonly BindableProperty ReactionsProperty =
        BindableProperty.Create(nameof(Reactions), typeof(ReactionsViewItem), typeof(ChatReactionsView));

    public ReactionsViewItem Reactions
    {
        get => (ReactionsViewItem)GetValue(ReactionsProperty);
        set => SetValue(ReactionsProperty, value);
    }

    public ChatReactionsView()
    {
        InitializeComponent();
    }
}

/*
 * Arrow of a chat bubble with a bindable Color. Each change paints the arrow shape's Fill
 * directly, and setting null clears the fill.
 */
using Microsoft.Maui.Controls.Shapes;

namespace LanvaNix.Features.Chat.Controls;

public partial class ChatBubbleArrow : ContentView
{
    public static readonly BindableProperty ColorProperty =
        BindableProperty.Create(nameof(Color), typeof(Color), typeof(ChatBubbleArrow),
            propertyChanged: (bindable, _, newValue) => ((ChatBubbleArrow)bindable).arrow.Fill = newValue as Color);

    public Color Color
    {
        get => (Color)GetValue(ColorProperty);
        set => SetValue(ColorProperty, value);
    }

    public ChatBubbleArrow()
    {
        InitializeComponent();
    }
}

/*
 * Preview of an image attached to a chat message. Setting Image places that Image control as the
 * holder's content, and null empties the holder. CancelCommand is a bindable command that the host
 * supplies for dropping the attachment.
 */
namespace LanvaNix.Features.Chat.Controls;

public partial class ImageAttachmentView : ContentView
{
    public static readonly BindableProperty ImageProperty =
        BindableProperty.Create(nameof(Image), typeof(Image), typeof(ImageAttachmentView),
            propertyChanged: (bindable, _, newValue) => ((ImageAttachmentView)bindable).imageHolder.Content = newValue as Image);

    public Image Image
    {
        get => (Image)GetValue(ImageProperty);
        set => SetValue(ImageProperty, value);
    }

    public static readonly BindableProperty CancelCommandProperty =
        BindableProperty.Create(nameof(CancelCommand), typeof(ICommand), typeof(ImageAttachmentView));

    public ICommand CancelCommand
    {
        get => (ICommand)GetValue(CancelCommandProperty);
        set => SetValue(CancelCommandProperty, value);
    }

    public ImageAttachmentView()
    {
        InitializeComponent();
    }
}

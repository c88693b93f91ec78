namespace LanvaNix.Features.Chat;

public partial class ChatGalleryView : ContentView
{
    public static readonly BindableProperty TeamProperty =
        BindableProperty.Create(nameof(Team), typeof(ChannelViewItem), typeof(ChatGalleryView), BindingMode.TwoWay);

    public ChannelViewItem Team
    {
        get => (ChannelViewItem)GetValue(TeamProperty);
        set => SetValue(TeamProperty, value);
    }

    public ChatGalleryView()
    {
        InitializeComponent();
    }

    public event EventHandler Close;

    void OnCloseTapped(object sender, TappedEventArgs e)
    {
        Close?.Invoke(this, EventArgs.Empty);
    }

    List<string> imageUrlList;

    /// <summary>The images the gallery shows.</summary>
    public List<string> ImageUrlList
    {
        get => imageUrlList;
        set
        {
            imageUrlList = value;
            imagesView.ItemsSource = value;
        }
    }

    public void Clear()
    {
        ImageUrlList = null;
    }
}

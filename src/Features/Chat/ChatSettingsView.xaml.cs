/*
 * Chat settings panel with a two-way bindable Channel and a Close event that Done raises. Members
 * and gallery each open in a bottom sheet, subscribing to the child view's Close on open and
 * unsubscribing after the sheet closes, so each open-close cycle leaves one handler at most.
 */
using CommunityToolkit.Maui.Views;
using LanvaNix._Common;
using LanvaNix.Behaviors;


namespace LanvaNix.Features.Chat;

public partial class ChatSettingsView : ContentView
{
	/// <summary>
	/// Binds two-way by default, so changes to Channel made inside this view flow back to the bound
	/// source; defaults to null.
	/// </summary>
	public static BindableProperty ChannelProperty = BindableProperty.Create(nameof(Channel), typeof(ChannelViewItem), typeof(ChatSettingsView), null, BindingMode.TwoWay);
	
	/// <summary>
	/// Raised only by Done, with null event args; the host decides how to dismiss this view.
	/// </summary>
	public event EventHandler Close;

	public ChatSettingsView()
	{
		InitializeComponent();
    }

	public ChannelViewItem Channel
	{
		get => (ChannelViewItem)GetValue(ChannelProperty);
		set => SetValue(ChannelProperty, value);
	}

	/// <summary>
	/// Shared tap feedback: only Label senders flash, and any other sender is ignored.
	/// </summary>
	void Label_Flash(object sender, TappedEventArgs e)
	{
		if (sender is Label label)
			GlobalBehaviors.ButtonFlashLabel(label);
	}

	private void Done_Tapped(object sender, TappedEventArgs e)
	{
		Label_Flash(sender, e);
        // The null-conditional invoke means a tap with no subscribers does nothing beyond the
        // flash.
        this.Close?.Invoke(this, null);
    }

	private async void Members_Tapped(object sender, TappedEventArgs e)
	{
		// Paired with the unsubscribe in ChatMembersView_Close; the handler must be attached
		// before the sheet opens so the child's Close can reach it.
		chatMembersView.Close += ChatMembersView_Close;
		await chatMembersWrapper.OpenBottomSheetAsync();
	}

    private async void ChatMembersView_Close(object sender, EventArgs e)
    {
        await chatMembersWrapper.CloseBottomSheetAsync();
        // Unsubscribing only after the close finishes keeps one subscription per open.
        chatMembersView.Close -= ChatMembersView_Close;
    }

    private async void Gallery_Tapped(object sender, TappedEventArgs e)
    {
        // Each open assigns a new fixed list of twenty image URLs to the gallery.
        chatGalleryView.ImageUrlList = new List<string>() {
            "https://urldefense.com/v3/__https://images.hindustantimes.com/rf/image_size_960x540/HT/p2/2021/01/08/Pictures/planet-earth-europe-and-asia-from-space_813c69fe-51c3-11eb-8a3c-8a727805186f.jpg__;!!PIZeeW5wscynRQ!osLR41pl0lVbf09YQOAM4ywn619XCfQRTYDak5PwdLvfQwqGaptLFaUWofyJt7A1oE9787PxeQle1-CRfU1sj7U$",
            "https://source.unsplash.com/user/sample_user/100×100",
            "https://picsum.photos/id/237/200/300",
            "https://picsum.photos/id/238/200/300",
            "https://picsum.photos/id/239/200/300",
            "https://picsum.photos/id/240/200/300",
            "https://picsum.photos/id/241/200/300",
            "https://picsum.photos/id/242/200/300",
            "https://picsum.photos/id/243/200/300",
            "https://picsum.photos/id/244/200/300",
            "https://picsum.photos/id/247/200/300",
            "https://picsum.photos/id/248/200/300",
            "https://picsum.photos/1200/600",
            "https://picsum.photos/1000/400",
            "https://images.unsplash.com/photo-1563713665854-e72327bf780e?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=1350&q=80",
            "https://i2.wp.com/beebom.com/wp-content/uploads/2016/01/Reverse-Image-Search-Engines-Apps-And-Its-Uses-2016.jpg",
            "https://placebear.com/g/200/200",
            "https://via.placeholder.com/300.png/09f/fff",
            "https://dummyimage.com/700x300.png",
            "https://via.placeholder.com/150/FFFF00/000000"
        };
        chatGalleryView.Close += ChatGalleryView_Close;
        await chatGalleryWrapper.OpenBottomSheetAsync();
    }

    private async void ChatGalleryView_Close(object sender, EventArgs e)
    {
        await chatGalleryWrapper.CloseBottomSheetAsync();
        chatGalleryView.Close -= ChatGalleryView_Close;
        // Runs only after the sheet has closed and the handler is detached.
        chatGalleryView.Clear();
    }
}

namespace LanvaNix.Features.Chat;

public partial class ChatMembersView : ContentView
{
    public static readonly BindableProperty ChannelProperty =
        BindableProperty.Create(nameof(Channel), typeof(ChannelViewItem), typeof(ChatMembersView), BindingMode.TwoWay);

    public ChannelViewItem Channel
    {
        get => (ChannelViewItem)GetValue(ChannelProperty);
        set => SetValue(ChannelProperty, value);
    }

    public static readonly BindableProperty MemberListProperty =
        BindableProperty.Create(nameof(MemberList), typeof(List<ChatParticipantViewItem>), typeof(ChatMembersView), BindingMode.TwoWay);

    public List<ChatParticipantViewItem> MemberList
    {
        get => (List<ChatParticipantViewItem>)GetValue(MemberListProperty);
        set => SetValue(MemberListProperty, value);
    }

    public ChatMembersView()
    {
        InitializeComponent();
    }

    public event EventHandler Close;

    void OnCloseTapped(object sender, TappedEventArgs e)
    {
        Close?.Invoke(this, EventArgs.Empty);
    }
}

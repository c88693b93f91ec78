/*
 * Code-behind for a chat message control that takes all of its content, sender and avatar data,
 * reactions and commands from bindable properties, so a host page or item template can fill it
 * through bindings. Each public property is a thin wrapper over its registered BindableProperty,
 * so bound values and values set in code share one stored value. The constructor builds the
 * XAML-declared layout. The only behavior of its own is a handler that requests a new measure pass
 * when an image finishes loading.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using LanvaNix._Common;
using LanvaNix.Features.Chat.Models;
using LanvaNix.Services.Model;
using Application = Microsoft.Maui.Controls.Application;

namespace LanvaNix.Features.Chat.Controls;

public partial class ChatMessageView
{
    #region bindable properties

    /// <summary>
    /// Each property is registered with TwoWay as its default binding mode, so a binding that names
    /// no mode also writes changes made on this control back to its source. No default value is
    /// given, so an unset string or object property reads as null.
    /// </summary>
    public static BindableProperty TextProperty
        = BindableProperty.Create(nameof(Text), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty AttachmentUrlProperty
        = BindableProperty.Create(nameof(AttachmentUrl), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// SenderId is a value type, so before it is bound or set it reads as 0, not null.
    /// </summary>
    public static BindableProperty SenderIdProperty
        = BindableProperty.Create(nameof(SenderId), typeof(int), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty SenderNameProperty
        = BindableProperty.Create(nameof(SenderName), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty TimeSentProperty
        = BindableProperty.Create(nameof(TimeSent), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Until set, IsMyMessage reads as false, so the message is treated as not sent by the current
    /// user.
    /// </summary>
    public static BindableProperty IsMyMessageProperty
        = BindableProperty.Create(nameof(IsMyMessage), typeof(bool), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty ReactionsProperty
        = BindableProperty.Create(nameof(Reactions), typeof(ReactionsViewItem), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty SenderProperty
        = BindableProperty.Create(nameof(Sender), typeof(TriggerRosterPersona), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// Command, LongPressCommand and TapImageCommand are typed as IRelayCommand, so a bound command
    /// must implement that toolkit interface, not only ICommand.
    /// </summary>
    public static BindableProperty CommandProperty
        = BindableProperty.Create(nameof(Command), typeof(IRelayCommand), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    /// <summary>
    /// CommandParameter is typed as object, so any value can be bound and handed to a command
    /// unchanged.
    /// </summary>
    public static BindableProperty CommandParameterProperty
        = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty AvatarPlaceholderLettersProperty
        = BindableProperty.Create(nameof(AvatarPlaceholderLetters), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty AvatarColorProperty
        = BindableProperty.Create(nameof(AvatarColor), typeof(Color), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty AvatarImageUrlProperty
        = BindableProperty.Create(nameof(AvatarImageUrl), typeof(string), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty LongPressCommandProperty
        = BindableProperty.Create(nameof(LongPressCommand), typeof(IRelayCommand), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    public static BindableProperty TapImageCommandProperty
        = BindableProperty.Create(nameof(TapImageCommand), typeof(IRelayCommand), typeof(ChatMessageView), defaultBindingMode: BindingMode.TwoWay);

    #endregion


    /// <summary>
    /// InitializeComponent creates the child views declared in the paired XAML, so it must run
    /// before any named element from that markup is used.
    /// </summary>
    public ChatMessageView()
    {
        this.InitializeComponent();
    }


    #region public properties

    /// <summary>
    /// These wrappers hold no field of their own. Reads and writes go through GetValue and SetValue
    /// so that change notifications reach bindings, and code should use these properties rather
    /// than bypass them.
    /// </summary>
    public string Text
    {
        get { return (string)GetValue(TextProperty); }
        set { SetValue(TextProperty, value); }
    }


    public string AttachmentUrl
    {
        get { return (string)GetValue(AttachmentUrlProperty); }
        set { SetValue(AttachmentUrlProperty, value); }
    }


    public int SenderId
    {
        get { return (int)GetValue(SenderIdProperty); }
        set { SetValue(SenderIdProperty, value); }
    }


    public string SenderName
    {
        get { return (string)GetValue(SenderNameProperty); }
        set { SetValue(SenderNameProperty, value); }
    }


    public string TimeSent
    {
        get { return (string)GetValue(TimeSentProperty); }
        set { SetValue(TimeSentProperty, value); }
    }


    public bool IsMyMessage
    {
        get { return (bool)GetValue(IsMyMessageProperty); }
        set { SetValue(IsMyMessageProperty, value); }
    }


    public ReactionsViewItem Reactions
    {
        get { return (ReactionsViewItem)GetValue(ReactionsProperty); }
        set { SetValue(ReactionsProperty, value); }
    }


    public TriggerRosterPersona Sender
    {
        get { return (TriggerRosterPersona)GetValue(SenderProperty); }
        set { SetValue(SenderProperty, value); }
    }


    public IRelayCommand Command
    {
        get { return (IRelayCommand)GetValue(CommandProperty); }
        set { SetValue(CommandProperty, value); }
    }


    public object? CommandParameter
    {
        // The getter returns the stored object without a cast, which is why the property is
        // nullable.
        get { return GetValue(CommandParameterProperty); }
        set { SetValue(CommandParameterProperty, value); }
    }


    public string AvatarPlaceholderLetters
    {
        get { return (string)GetValue(AvatarPlaceholderLettersProperty); }
        set { SetValue(AvatarPlaceholderLettersProperty, value); }
    }


    public Color AvatarColor
    {
        get { return (Color)GetValue(AvatarColorProperty); }
        set { SetValue(AvatarColorProperty, value); }
    }


    public string AvatarImageUrl
    {
        get { return (string)GetValue(AvatarImageUrlProperty); }
        set { SetValue(AvatarImageUrlProperty, value); }
    }


    public IRelayCommand LongPressCommand
    {
        get { return (IRelayCommand)GetValue(LongPressCommandProperty); }
        set { SetValue(LongPressCommandProperty, value); }
    }


    public IRelayCommand TapImageCommand
    {
        get { return (IRelayCommand)GetValue(TapImageCommandProperty); }
        set { SetValue(TapImageCommandProperty, value); }
    }

    #endregion


    #region private methods

    /// <summary>
    /// Asks the layout system to measure this view again after an image has loaded. Without this,
    /// the control could keep the size it measured before the image content was known.
    /// </summary>
    private void ImageLoaded(object sender, EventArgs e)
    {
        InvalidateMeasure();
    }

    #endregion
}

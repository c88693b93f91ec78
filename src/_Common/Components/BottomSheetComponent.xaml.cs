/*
 * Works as a modal bottom sheet overlay. Callers add views through BottomSheetContent, then call
 * OpenBottomSheetAsync to fade in the background and slide the content to its rest position, and
 * CloseBottomSheetAsync to slide it down by SheetHeight, fade out and raise OnClosedBottomSheet.
 * While closed, the control is input-transparent so touches pass through it, and opening turns
 * that off. When IsTabBarPresent is set and a sender is given, opening stores the sender in
 * parentView and hides the Shell tab bar on it. A tap on the outside area or the close button
 * closes the sheet and shows the tab bar again on that stored view.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using LanvaNix.Services;

namespace LanvaNix._Common.Components;

public partial class BottomSheetComponent : ContentView
{
    public static BindableProperty IsTabBarPresentProperty = BindableProperty.Create(
        nameof(IsTabBarPresent), 
        typeof(bool), 
        typeof(BottomSheetComponent));
    
    public bool IsTabBarPresent
    {
        get => (bool)GetValue(IsTabBarPresentProperty);
        set => SetValue(IsTabBarPresentProperty, value);
    }
    
    /// <summary>
    /// Defaults to 360 and serves as the downward translation distance when the sheet closes.
    /// </summary>
    public static readonly BindableProperty SheetHeightProperty =
        BindableProperty.Create(nameof(SheetHeight),
            typeof(double),
            typeof(BottomSheetComponent),
            360d, BindingMode.OneWay,
            propertyChanged: null,
            validateValue: (bindable, value) => value != null,
            propertyChanging: null,
            coerceValue: null,
            defaultValueCreator: null);

    /// <summary>
    /// Returns the grid's own children list, so views added here appear inside the sheet body.
    /// </summary>
    public IList<IView> BottomSheetContent =>
        BottomSheetContentGrid.Children;

    public double SheetHeight
    {
        get => (double)GetValue(SheetHeightProperty);
        set => SetValue(SheetHeightProperty, value);
    }

    /// <summary>
    /// Fades and the closing slide use 150 ms, while the opening slide uses 300 ms.
    /// </summary>
    private const uint shortDuration = 150u;
    private const uint regularDuration = 300u;
    /// <summary>
    /// Set only when opening with a sender while IsTabBarPresent is true, and kept after closing,
    /// so a later tap restores the tab bar on that same view.
    /// </summary>
    BindableObject parentView;
    
    public static BindableProperty IsHeaderVisibleProperty = BindableProperty.Create(
        nameof(IsHeaderVisible),
        typeof(bool),
        typeof(BottomSheetComponent),
        true);

    public bool IsHeaderVisible
    {
        get => (bool)GetValue(IsHeaderVisibleProperty);
        set => SetValue(IsHeaderVisibleProperty, value);
    }
    
    public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(nameof(HeaderText),
        typeof(string),
        typeof(BottomSheetComponent),
        string.Empty,
        BindingMode.OneWay,
        propertyChanged: null,
        validateValue: (bindable, value) => value != null,
        propertyChanging: null,
        coerceValue: null,
        defaultValueCreator: null);

    public string HeaderText
    {
        get => (string)GetValue(HeaderTextProperty);
        set => SetValue(HeaderTextProperty, value);
    }
    
    public static readonly BindableProperty CloseBtnIconProperty = BindableProperty.Create(nameof(CloseBtnIcon),
        typeof(string),
        typeof(BottomSheetComponent),
        ImageResourceManager.Instance.Close,
        BindingMode.OneWay,
        propertyChanged: null,
        validateValue: (bindable, value) => value != null,
        propertyChanging: null,
        coerceValue: null,
        defaultValueCreator: null);

    public string CloseBtnIcon
    {
        get => (string)GetValue(CloseBtnIconProperty);
        set => SetValue(CloseBtnIconProperty, value);
    }
    
    public static readonly BindableProperty SubheaderTextProperty =
        BindableProperty.Create(nameof(SubheaderText),
            typeof(string),
            typeof(BottomSheetComponent));

    public string SubheaderText
    {
        get => (string)GetValue(SubheaderTextProperty);
        set => SetValue(SubheaderTextProperty, value);
    }
    
    /// <summary>
    /// The default Style is built once in the static initializer, so every instance that does not
    /// set HeaderStyle shares that one object with font size 20.
    /// </summary>
    public static readonly BindableProperty HeaderStyleProperty = BindableProperty.Create(nameof(HeaderStyle),
        typeof(Style),
        typeof(BottomSheetComponent),
        new Style(typeof(Label))
        {
            Setters =
            {
                new Setter
                {
                    Property = Label.FontSizeProperty,
                    Value = 20
                }
            }
        },
        BindingMode.OneWay,
        propertyChanged: null,
        validateValue: (bindable, value) => value != null,
        propertyChanging: null,
        coerceValue: null,
        defaultValueCreator: null);

    public Style HeaderStyle
    {
        get => (Style)GetValue(HeaderStyleProperty);
        set => SetValue(HeaderStyleProperty, value);
    }
    
    /// <summary>
    /// Raised with a null sender at the end of every close, once the fade has finished.
    /// </summary>
    public event EventHandler OnClosedBottomSheet;

    public BottomSheetComponent()
    {
        InitializeComponent();
        AddGestureRecognizers();
    }

    /// <summary>
    /// One recognizer instance is shared by the outside area and the close button, so either tap
    /// runs OnRowTapped.
    /// </summary>
    protected virtual void AddGestureRecognizers()
    {
        var tapRowRecognizer = new TapGestureRecognizer();
        tapRowRecognizer.Tapped += OnRowTapped;

        OutsideBox.GestureRecognizers.Add(tapRowRecognizer);
        CloseBtn.GestureRecognizers.Add(tapRowRecognizer);
    }

    protected virtual void OnRowTapped(object sender, TappedEventArgs e)
    {
        // This call is not awaited, so the tab bar becomes visible right away while the close
        // animation is still running.
        MainThread.InvokeOnMainThreadAsync(CloseBottomSheetAsync);
        if (IsTabBarPresent && parentView != null)
        {
            Shell.SetTabBarIsVisible(parentView, true);
        }
    }

    public virtual async Task OpenBottomSheetAsync()
    {
        await OpenBottomSheetAsync(null);
    }

    public virtual async Task OpenBottomSheetAsync(BindableObject sender)
    {
        InputTransparent = false;
        BackgroundFader.IsVisible = true;
        // The fade is not awaited, so it runs alongside the slide and, at 150 ms against 300 ms,
        // ends first.
        BackgroundFader.FadeTo(1, shortDuration, Easing.SinInOut);
        
        if (IsTabBarPresent && sender != null)
        {
            parentView = sender;
            // Source: https://github.com/dotnet/maui/discussions/12547#discussioncomment-7026651
            // Ideally we should be able to hide the TabBar alone, without modifying padding, 
            // but this apparently isn't possible due to Shell click listener bounds. 
            // -49 is needed for some reason because bottom: padding is animated by Shell
            // and with each animation the layout moves 49px down. At 0 it's about 3-5px above the screen bottom
            Padding = new(0, 0, 0, -49);
            Shell.SetTabBarIsVisible(parentView, false);
        }

        // Translating to (0, 0) returns the content to its laid-out position, and the task
        // completes when this slide ends.
        await MainContent.TranslateTo(0, 0, regularDuration, Easing.SinInOut);
    }

    public virtual async Task CloseBottomSheetAsync()
    {
        var isMainThread = MainThread.IsMainThread;
        // The slide is not awaited but has the same 150 ms duration as the fade. Awaiting the fade
        // therefore lets both end before the fader is hidden.
        MainContent.TranslateTo(0, SheetHeight, shortDuration, Easing.SinInOut);
        await BackgroundFader.FadeTo(0, shortDuration, Easing.SinInOut);
        BackgroundFader.IsVisible = false;
        // Input transparency is restored only after the fade, so the overlay keeps catching
        // touches until it has faded out.
        InputTransparent = true;
        OnClosedBottomSheet?.Invoke(null, EventArgs.Empty);
    }
}

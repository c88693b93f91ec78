/*
 * Holds the bindable values of a row with text and an image: their colors, the image source, a
 * command and whether a separator shows. This class only stores them and runs nothing itself.
 */
namespace LanvaNix._Common.Cells;

public partial class TextImageCell : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(TextImageCell));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Color is a class in MAUI, and no default is given, so TextColor and ImageColor stay null
    /// until bound.
    /// </summary>
    public static readonly BindableProperty TextColorProperty =
        BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextImageCell));

    public Color TextColor
    {
        get => (Color)GetValue(TextColorProperty);
        set => SetValue(TextColorProperty, value);
    }

    public static readonly BindableProperty ImageColorProperty =
        BindableProperty.Create(nameof(ImageColor), typeof(Color), typeof(TextImageCell));

    public Color ImageColor
    {
        get => (Color)GetValue(ImageColorProperty);
        set => SetValue(ImageColorProperty, value);
    }

    public static readonly BindableProperty ImageSourceProperty =
        BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(TextImageCell));

    public ImageSource ImageSource
    {
        get => (ImageSource)GetValue(ImageSourceProperty);
        set => SetValue(ImageSourceProperty, value);
    }

    /// <summary>
    /// Nothing in this class executes Command; it stays null until a page binds one.
    /// </summary>
    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextImageCell));

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    /// <summary>
    /// Defaults to true, unlike the other properties here, so a row keeps its separator unless a
    /// page turns it off, for example on a list's last row.
    /// </summary>
    public static readonly BindableProperty IsSeparatorVisibleProperty =
        BindableProperty.Create(nameof(IsSeparatorVisible), typeof(bool), typeof(TextImageCell), true);

    public bool IsSeparatorVisible
    {
        get => (bool)GetValue(IsSeparatorVisibleProperty);
        set => SetValue(IsSeparatorVisibleProperty, value);
    }

    public TextImageCell()
    {
        InitializeComponent();
    }
}

/*
 * Holds the bindable values of a tappable row: Text, a check mark's visibility and a command with
 * its parameter. Nothing in this class runs the command; it only stores what a binding reads.
 */
namespace LanvaNix._Common.Cells;

public partial class TextCheckCell : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCheckCell));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// No default is given, so the value starts false until a page binds or sets it.
    /// </summary>
    public static readonly BindableProperty IsCheckVisibleProperty =
        BindableProperty.Create(nameof(IsCheckVisible), typeof(bool), typeof(TextCheckCell));

    public bool IsCheckVisible
    {
        get => (bool)GetValue(IsCheckVisibleProperty);
        set => SetValue(IsCheckVisibleProperty, value);
    }

    public static readonly BindableProperty CellTappedCommandProperty =
        BindableProperty.Create(nameof(CellTappedCommand), typeof(ICommand), typeof(TextCheckCell));

    public ICommand CellTappedCommand
    {
        get => (ICommand)GetValue(CellTappedCommandProperty);
        set => SetValue(CellTappedCommandProperty, value);
    }

    /// <summary>
    /// Typed object, so a page can bind any value here, such as the row's own item; it stays null
    /// until set.
    /// </summary>
    public static readonly BindableProperty CellTappedCommandParameterProperty =
        BindableProperty.Create(nameof(CellTappedCommandParameter), typeof(object), typeof(TextCheckCell));

    public object CellTappedCommandParameter
    {
        get => (object)GetValue(CellTappedCommandParameterProperty);
        set => SetValue(CellTappedCommandParameterProperty, value);
    }

    public TextCheckCell()
    {
        InitializeComponent();
    }
}

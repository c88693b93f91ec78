/*
 * A cell offering two labelled choices, where bindable properties carry both labels and which side
 * is selected, and a tap switches the selection to the other side.
 */
namespace LanvaNix._Common.Cells;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class TwoOptionCell
{
    public static BindableProperty LeftOptionTextProperty = BindableProperty.Create(nameof(LeftOptionText), typeof(string), typeof(TwoOptionCell));
    public static BindableProperty RightOptionTextProperty = BindableProperty.Create(nameof(RightOptionText), typeof(string), typeof(TwoOptionCell));
    /// <summary>
    /// No default value is given, so this starts false, meaning the right option counts as selected
    /// until set. The binding mode is the default one-way, so a tap only reaches a view model if
    /// the binding is declared two-way.
    /// </summary>
    public static BindableProperty IsLeftOptionSelectedProperty = BindableProperty.Create(nameof(IsLeftOptionSelected), typeof(bool), typeof(TwoOptionCell));

    public TwoOptionCell()
    {
        InitializeComponent();
    }

    public string LeftOptionText
    {
        get => (string)GetValue(LeftOptionTextProperty);
        set => SetValue(LeftOptionTextProperty, value);
    }

    public string RightOptionText
    {
        get => (string)GetValue(RightOptionTextProperty);
        set => SetValue(RightOptionTextProperty, value);
    }

    public bool IsLeftOptionSelected
    {
        get => (bool)GetValue(IsLeftOptionSelectedProperty);
        set => SetValue(IsLeftOptionSelectedProperty, value);
    }

    #region Tap Gesture Events

    private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
    {
        // The sender is ignored, so every tap flips the state: true becomes false and false
        // becomes true.
        IsLeftOptionSelected = !IsLeftOptionSelected;
    }
    #endregion
}

/*
 * A row for binding a Text and an IsToggled state, whose switch runs ToggledChangedCommand with
 * its new value each time it is toggled.
 */
namespace LanvaNix._Common.Cells;

public partial class SwitchCell : ContentView
{
    public static readonly BindableProperty TextProperty =
        BindableProperty.Create(nameof(Text), typeof(string), typeof(SwitchCell));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    /// <summary>
    /// Binds two-way by default, so a page's bound property follows the switch without setting
    /// Mode; the value starts false.
    /// </summary>
    public static readonly BindableProperty IsToggledProperty =
        BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(SwitchCell), false, BindingMode.TwoWay);

    public bool IsToggled
    {
        get => (bool)GetValue(IsToggledProperty);
        set => SetValue(IsToggledProperty, value);
    }

    public static readonly BindableProperty ToggledChangedCommandProperty =
        BindableProperty.Create(nameof(ToggledChangedCommand), typeof(ICommand), typeof(SwitchCell));

    public ICommand ToggledChangedCommand
    {
        get => (ICommand)GetValue(ToggledChangedCommandProperty);
        set => SetValue(ToggledChangedCommandProperty, value);
    }

    public SwitchCell()
    {
        InitializeComponent();
    }

    void OnToggled(object sender, ToggledEventArgs e)
    {
        // Passes e.Value, the switch's new state, as the command parameter; CanExecute is not
        // consulted, and with no command bound a toggle does nothing here.
        ToggledChangedCommand?.Execute(e.Value);
    }
}

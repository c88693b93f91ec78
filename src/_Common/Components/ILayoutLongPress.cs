namespace LanvaNix._Common.Components;

/// <summary>A layout whose long press runs a command (hooked up in MauiProgram's layout mapper).</summary>
public interface ILayoutLongPress
{
    ICommand LongPress { get; }
}

public class GridLongPress : Grid, ILayoutLongPress
{
    public static readonly BindableProperty LongPressProperty =
        BindableProperty.Create(nameof(LongPress), typeof(ICommand), typeof(GridLongPress));

    public ICommand LongPress
    {
        get => (ICommand)GetValue(LongPressProperty);
        set => SetValue(LongPressProperty, value);
    }
}

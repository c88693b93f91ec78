/*
 * An Editor with extra bindable settings (font size, corner radius, and commands for gaining and
 * losing focus), exposed through ICustomEditor so code that takes that interface can read them.
 * This class only stores the values and acts on none of them.
 */
namespace LanvaNix._Common.Components;

public class CustomEditor : Editor, ICustomEditor
{
    /// <summary>
    /// Defaults to 17 and is separate from Editor.FontSize, so setting FontSize alone leaves this
    /// value unchanged.
    /// </summary>
    public static readonly BindableProperty FontSizeValueProperty =
        BindableProperty.Create(nameof(FontSizeValue), typeof(double), typeof(CustomEditor), 17d);

    /// <summary>
    /// Defaults to 0; no range is checked, so any double, negative too, is stored as given.
    /// </summary>
    public static readonly BindableProperty CornerRadiusProperty =
        BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CustomEditor), 0d);

    /// <summary>
    /// Neither focus command is run by this class, and both stay null until bound.
    /// </summary>
    public static readonly BindableProperty EditorFocusedCommandProperty =
        BindableProperty.Create(nameof(EditorFocusedCommand), typeof(ICommand), typeof(CustomEditor));

    public static readonly BindableProperty EditorUnfocusedCommandProperty =
        BindableProperty.Create(nameof(EditorUnfocusedCommand), typeof(ICommand), typeof(CustomEditor));

    public double FontSizeValue
    {
        get => (double)GetValue(FontSizeValueProperty);
        set => SetValue(FontSizeValueProperty, value);
    }

    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public ICommand EditorFocusedCommand
    {
        get => (ICommand)GetValue(EditorFocusedCommandProperty);
        set => SetValue(EditorFocusedCommandProperty, value);
    }

    public ICommand EditorUnfocusedCommand
    {
        get => (ICommand)GetValue(EditorUnfocusedCommandProperty);
        set => SetValue(EditorUnfocusedCommandProperty, value);
    }
}

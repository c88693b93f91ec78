namespace LanvaNix._Common.Components;

/// <summary>The editor that CustomEditorViewHandler maps onto the native placeholder text view.</summary>
public interface ICustomEditor : IView
{
    string Text { get; }
    double FontSizeValue { get; }
    double CornerRadius { get; }
    Color TextColor { get; }
    ICommand EditorFocusedCommand { get; }
    ICommand EditorUnfocusedCommand { get; }
}

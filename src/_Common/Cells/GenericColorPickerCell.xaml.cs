/*
 * A color picker cell whose XAML content binds to the ViewItem given to it rather than to the
 * cell's inherited binding context.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells;

public partial class GenericColorPickerCell : ContentView
{
    /// <summary>
    /// Each new item becomes the content's BindingContext; Content already exists because the
    /// constructor runs InitializeComponent.
    /// </summary>
    public static readonly BindableProperty ViewItemProperty =
        BindableProperty.Create(nameof(ViewItem), typeof(ViewItem), typeof(GenericColorPickerCell),
            propertyChanged: (bindable, _, newValue) => ((GenericColorPickerCell)bindable).Content.BindingContext = newValue);

    public ViewItem ViewItem
    {
        get => (ViewItem)GetValue(ViewItemProperty);
        set => SetValue(ViewItemProperty, value);
    }

    public GenericColorPickerCell()
    {
        InitializeComponent();
    }
}

/*
 * A picker cell whose XAML content binds to the ViewItem set on it, not the inherited context.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells;

public partial class GenericPickerCell : ContentView
{
    /// <summary>
    /// The content takes each new item as its BindingContext; InitializeComponent in the
    /// constructor has created that content.
    /// </summary>
    public static readonly BindableProperty ViewItemProperty =
        BindableProperty.Create(nameof(ViewItem), typeof(ViewItem), typeof(GenericPickerCell),
            propertyChanged: (bindable, _, newValue) => ((GenericPickerCell)bindable).Content.BindingContext = newValue);

    public ViewItem ViewItem
    {
        get => (ViewItem)GetValue(ViewItemProperty);
        set => SetValue(ViewItemProperty, value);
    }

    public GenericPickerCell()
    {
        InitializeComponent();
    }
}

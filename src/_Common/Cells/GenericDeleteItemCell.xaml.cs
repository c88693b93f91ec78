/*
 * A delete row cell whose XAML content binds to the ViewItem set on it instead of an inherited
 * context.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells;

public partial class GenericDeleteItemCell : ContentView
{
    /// <summary>
    /// Every new item is handed to the content as its BindingContext, which exists once
    /// InitializeComponent has run.
    /// </summary>
    public static readonly BindableProperty ViewItemProperty =
        BindableProperty.Create(nameof(ViewItem), typeof(ViewItem), typeof(GenericDeleteItemCell),
            propertyChanged: (bindable, _, newValue) => ((GenericDeleteItemCell)bindable).Content.BindingContext = newValue);

    public ViewItem ViewItem
    {
        get => (ViewItem)GetValue(ViewItemProperty);
        set => SetValue(ViewItemProperty, value);
    }

    public GenericDeleteItemCell()
    {
        InitializeComponent();
    }
}

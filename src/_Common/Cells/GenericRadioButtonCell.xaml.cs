/*
 * A radio button cell whose XAML content binds to the ViewItem set on it instead of an inherited
 * context.
 */
using LanvaNix._Common.Cells.Models;

namespace LanvaNix._Common.Cells;

public partial class GenericRadioButtonCell : ContentView
{
    /// <summary>
    /// Every new item is handed to the content as its BindingContext, which exists once
    /// InitializeComponent has run.
    /// </summary>
    public static readonly BindableProperty ViewItemProperty =
        BindableProperty.Create(nameof(ViewItem), typeof(ViewItem), typeof(GenericRadioButtonCell),
            propertyChanged: (bindable, _, newValue) => ((GenericRadioButtonCell)bindable).Content.BindingContext = newValue);

    public ViewItem ViewItem
    {
        get => (ViewItem)GetValue(ViewItemProperty);
        set => SetValue(ViewItemProperty, value);
    }

    public GenericRadioButtonCell()
    {
        InitializeComponent();
    }
}

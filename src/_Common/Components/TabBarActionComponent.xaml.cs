namespace LanvaNix._Common.Components;

public partial class TabBarActionComponent : ContentView
{
    public static readonly BindableProperty ItemsSourceProperty =
        BindableProperty.Create(nameof(ItemsSource), typeof(TabBarActionModel), typeof(TabBarActionComponent),
            propertyChanged: (bindable, _, newValue) => ((TabBarActionComponent)bindable).actionItemsLayout.BindingContext = newValue);

    /// <summary>The action items to show, where the component's binding context is not the model itself.</summary>
    public TabBarActionModel ItemsSource
    {
        get => (TabBarActionModel)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }

    public TabBarActionComponent()
    {
        InitializeComponent();
    }
}

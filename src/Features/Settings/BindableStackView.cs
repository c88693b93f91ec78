/*
 * A stack layout that builds one child view per ItemsSource element, picking each child's template
 * through ItemTemplateSelector and binding the child to its element.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace LanvaNix.Features.Settings
{
    public class BindableStackView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(propertyName: "ItemsSource", returnType: typeof(IEnumerable), declaringType: typeof(BindableStackView), propertyChanged: OnItemsSourceChanged);

        /// <summary>
        /// Changing the selector does not rebuild the children, and it must be set before
        /// ItemsSource because the rebuild calls it.
        /// </summary>
        public static readonly BindableProperty ItemTemplateSelectorProperty = BindableProperty.Create(propertyName: "ItemTemplateSelector", returnType: typeof(DataTemplateSelector), declaringType: typeof(BindableStackView));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        /// <summary>
        /// Only a new ItemsSource value triggers a rebuild; changes inside the same collection,
        /// such as adds to an ObservableCollection, are not picked up.
        /// </summary>
        static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is BindableStackView stackView))
                return;

            // Because the children are cleared first, a null value leaves the layout empty.
            stackView.Children.Clear();

            if (!(newValue is IEnumerable itemsSource))
                return;

            foreach (var item in itemsSource)
            {
                // Each template's content must be a View, or the cast throws.
                var template = (View)stackView.ItemTemplateSelector.SelectTemplate(item, stackView).CreateContent();
                template.BindingContext = item;
                stackView.Children.Add(template);
            }
        }
    }
}

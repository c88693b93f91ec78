/*
 * A date and time cell whose content binds to the given ViewItem and hands picked values to a
 * GenericDateTimeViewItem's actions.
 */
using LanvaNix._Common.Cells.Models;
using System.ComponentModel;

namespace LanvaNix._Common.Cells;

public partial class GenericDateTimeCell : ContentView
{
    /// <summary>
    /// The new item becomes the content's BindingContext, which both handlers below read.
    /// </summary>
    public static readonly BindableProperty ViewItemProperty =
        BindableProperty.Create(nameof(ViewItem), typeof(ViewItem), typeof(GenericDateTimeCell),
            propertyChanged: (bindable, _, newValue) => ((GenericDateTimeCell)bindable).Content.BindingContext = newValue);

    public ViewItem ViewItem
    {
        get => (ViewItem)GetValue(ViewItemProperty);
        set => SetValue(ViewItemProperty, value);
    }

    public GenericDateTimeCell()
    {
        InitializeComponent();
    }

    void OnDateSelected(object sender, DateChangedEventArgs e)
    {
        // Acts only when the item is a GenericDateTimeViewItem and the picker holds a date; that
        // date is read from the picker itself.
        if (Content.BindingContext is GenericDateTimeViewItem item && datePicker.Date is DateTime date)
            item.DateTimeChangedAction?.Invoke(date);
    }

    void OnTimePropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // PropertyChanged fires for every picker property, so only a Time change that has a value
        // reaches TimeChangedAction.
        if (e.PropertyName == nameof(TimePicker.Time) && Content.BindingContext is GenericDateTimeViewItem item && timePicker.Time is TimeSpan time)
            item.TimeChangedAction?.Invoke(time);
    }
}

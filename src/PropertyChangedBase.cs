using System.ComponentModel;
using System.Linq.Expressions;

namespace LanvaNix;

public abstract class PropertyChangedBase : INotifyPropertyChanged
{
    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Sets the specified value, compares it to the current and fires a property changed event if the field does not already contain the specified value.
    /// </summary>
    /// <typeparam name="T">The field's type param.</typeparam>
    /// <param name="field">The field.</param>
    /// <param name="value">The value.</param>
    /// <param name="propertyName">The property name.</param>
    /// <returns>A value indicating whether the value was set.</returns>
    protected bool Set<T>(ref T? field, T value, string propertyName)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        field = value;
        OnPropertyChanged(propertyName);
        return true;
    }

    /// <summary>
    /// Sets the specified value, compares it to the current and fires a property changed event if the field does not already contain the specified value.
    /// </summary>
    /// <typeparam name="T">The field's type param.</typeparam>
    /// <param name="field">The field.</param>
    /// <param name="value">The value.</param>
    /// <param name="raisePropertyNameExpression">An expression representing the property name.</param>
    protected void Set<T>(ref T? field, T value, Expression<Func<T>> raisePropertyNameExpression)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return;

        field = value;
        OnPropertyChanged(raisePropertyNameExpression);
    }

    /// <summary>
    /// Sets the specified processingFunc, compares it to the current and fires a property changed event if the field does not already contain the specified value.
    /// </summary>
    /// <typeparam name="TField">The field's type param.</typeparam>
    /// <typeparam name="T">The value's type param.</typeparam>
    /// <param name="field">The field.</param>
    /// <param name="processingFunc">The value processing function.</param>
    protected void Set<TField, T>(ref TField? field, Func<T, TField?, bool> processingFunc, T value, Expression<Func<T>> raisePropertyNameExpression)
    {
        if (processingFunc(value, field))
            OnPropertyChanged(raisePropertyNameExpression);
    }

    /// <summary>
    /// Invokes the PropertyChanged event.
    /// </summary>
    /// <param name="propertyName">The property name.</param>
    protected void OnPropertyChanged(string propertyName)
    {
        var eventHandler = PropertyChanged;
        eventHandler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Invokes the PropertyChanged event.
    /// </summary>
    /// <typeparam name="T">The property's type param.</typeparam>
    /// <param name="raisePropertyNameExpression">An expression representing the property name.</param>
    protected void OnPropertyChanged<T>(Expression<Func<T>> raisePropertyNameExpression)
    {
        string? propertyName = ((MemberExpression)raisePropertyNameExpression.Body).Member?.Name!;
        OnPropertyChanged(propertyName);
    }
}

// Стенд: пакет ReactiveUI.WPF (в реестре не раздаётся) — наблюдение за свойствами зависимостей WPF (для Bind в обе стороны).
using System;
using System.ComponentModel;
using Expression = System.Linq.Expressions.Expression;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;

namespace ReactiveUI.Wpf;

internal sealed class DependencyObjectObservableForProperty : ICreatesObservableForProperty
{
    public int GetAffinityForObject(Type type, string propertyName, bool beforeChanged = false)
    {
        // Без обращения к типам WPF, пока тип не оказался DependencyObject: модели представлений проверяются и под Mono.
        for (var t = type; t != null; t = t.BaseType)
            if (t.FullName == "System.Windows.DependencyObject")
                return !beforeChanged && FindProperty(type, propertyName) != null ? 4 : 0;
        return 0;
    }

    public IObservable<IObservedChange<object, object>> GetNotificationForProperty(
        object sender, Expression expression, string propertyName, bool beforeChanged = false, bool suppressWarnings = false)
    {
        var property = FindProperty(sender.GetType(), propertyName)
            ?? throw new ArgumentException($"Нет свойства зависимостей {propertyName} у {sender.GetType().FullName}");
        var descriptor = DependencyPropertyDescriptor.FromProperty(property, sender.GetType());
        return Observable.Create<IObservedChange<object, object>>(observer =>
        {
            EventHandler handler = (_, _) => observer.OnNext(new ObservedChange<object, object>(sender, expression, default));
            descriptor.AddValueChanged(sender, handler);
            return () => descriptor.RemoveValueChanged(sender, handler);
        });
    }

    private static DependencyProperty FindProperty(Type type, string propertyName) =>
        type.GetField(propertyName + "Property", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy)
            ?.GetValue(null) as DependencyProperty;
}

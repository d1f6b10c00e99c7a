// Стенд: пакет ReactiveUI.WPF (в реестре не раздаётся) — активация WPF-представлений по Loaded/Unloaded.
using System;
using System.Reactive.Linq;
using System.Windows;

namespace ReactiveUI.Wpf;

internal sealed class ActivationForViewFetcher : IActivationForViewFetcher
{
    public int GetAffinityForView(Type view) => typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;

    public IObservable<bool> GetActivationForView(IActivatableView view)
    {
        if (view is not FrameworkElement element)
            return Observable.Empty<bool>();
        var loaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
            h => element.Loaded += h, h => element.Loaded -= h).Select(_ => true);
        var unloaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
            h => element.Unloaded += h, h => element.Unloaded -= h).Select(_ => false);
        // Only IsLoaded, Loaded and Unloaded drive activation here, while ReactiveUI's WPF fetcher
        // also follows IsHitTestVisible changes.
        return Observable.Defer(() => Observable.Return(element.IsLoaded)).Concat(loaded.Merge(unloaded)).DistinctUntilChanged();
    }
}

// Стенд: пакет ReactiveUI.WPF (в реестре не раздаётся) — хост представления текущего экрана маршрутизатора.
using System;
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI;

public class RoutedViewHost : ContentControl
{
    public static readonly DependencyProperty RouterProperty = DependencyProperty.Register(
        nameof(Router), typeof(RoutingState), typeof(RoutedViewHost), new PropertyMetadata(OnRouterChanged));

    private IDisposable _subscription;

    public RoutedViewHost()
    {
        HorizontalContentAlignment = HorizontalAlignment.Stretch;
        VerticalContentAlignment = VerticalAlignment.Stretch;
    }

    public RoutingState Router
    {
        get => (RoutingState)GetValue(RouterProperty);
        set => SetValue(RouterProperty, value);
    }

    private static void OnRouterChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        var host = (RoutedViewHost)sender;
        host._subscription?.Dispose();
        host._subscription = (e.NewValue as RoutingState)?.CurrentViewModel.Subscribe(host.Show);
    }

    private void Show(IRoutableViewModel viewModel)
    {
        // A null view model empties the host here; ReactiveUI's RoutedViewHost shows its
        // DefaultContent instead, a property this stub lacks.
        if (viewModel == null)
        {
            Content = null;
            return;
        }
        var view = ViewLocator.Current.ResolveView(viewModel)
            ?? throw new InvalidOperationException($"Не найдено представление для {viewModel.GetType().FullName}");
        view.ViewModel = viewModel;
        Content = view;
    }
}

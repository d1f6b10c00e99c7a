// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — окно плагина с навигацией ReactiveUI.
using System.Collections.Specialized;
using System.Threading;
using System.Windows;
using Plugin.Sdk.Wpf.Services;
using ReactiveUI;
using Splat;

namespace Plugin.Sdk.Wpf.ViewModels;

public class AppRouterScreen : ReactiveObject, IScreen
{
    private object _view;

    public AppRouterScreen()
    {
        Router.NavigationStack.CollectionChanged += (_, e) =>
        {
            if (e.Action == NotifyCollectionChangedAction.Remove && Router.NavigationStack.Count == 0) Close();
        };
    }

    public RoutingState Router { get; } = new();

    public Window View => (Window)(_view ??= CreateView());

    public bool? ShowDialog()
    {
        if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA) return View.ShowDialog();
        bool? result = null;
        var thread = new Thread(() => result = View.ShowDialog());
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        thread.Join();
        return result;
    }

    private void Close()
    {
        if (_view != null) CloseView();
    }

    private void CloseView()
    {
        var window = (Window)_view;
        window.Dispatcher.Invoke(window.Close);
    }

    private Window CreateView() => new()
    {
        Title = "SailPlay",
        Background = Locator.Current.GetService<ResourceService>()?.Background ?? SystemColors.WindowBrush,
        Content = new RoutedViewHost { Router = Router },
        SizeToContent = SizeToContent.WidthAndHeight,
        WindowStartupLocation = WindowStartupLocation.CenterScreen,
        Topmost = true
    };
}

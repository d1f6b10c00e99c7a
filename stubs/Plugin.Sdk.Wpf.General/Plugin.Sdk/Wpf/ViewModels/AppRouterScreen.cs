// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — окно плагина с навигацией ReactiveUI.
using System.Windows;
using ReactiveUI;

namespace Plugin.Sdk.Wpf.ViewModels;

/// <summary>
/// Экран плагина: маршрутизатор ReactiveUI и модальное окно с RoutedViewHost.
/// Окно создаётся лениво, поле хранит его как object: сам класс загружается и без WPF.
/// Когда стек навигации пустеет, окно закрывается.
/// </summary>
public class AppRouterScreen : ReactiveObject, IScreen
{
    private object _view;

    public AppRouterScreen()
    {
        Router.NavigationStack.CollectionChanged += (_, _) =>
        {
            if (Router.NavigationStack.Count == 0) Close();
        };
    }

    public RoutingState Router { get; } = new();

    /// <summary>Заголовок окна.</summary>
    public string Title { get; set; } = "SailPlay";

    /// <summary>Окно экрана (создаётся при первом обращении).</summary>
    public Window View => (Window)(_view ??= CreateView());

    /// <summary>Показывает окно модально.</summary>
    public bool? ShowDialog() => View.ShowDialog();

    /// <summary>Закрывает окно, если оно открыто.</summary>
    public void Close()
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
        Title = Title,
        Content = new RoutedViewHost { Router = Router },
        SizeToContent = SizeToContent.WidthAndHeight,
        WindowStartupLocation = WindowStartupLocation.CenterScreen,
        Topmost = true
    };
}

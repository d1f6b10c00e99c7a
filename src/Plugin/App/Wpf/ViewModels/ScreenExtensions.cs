using System;
using ReactiveUI;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// Переходы по экрану плагина
/// </summary>
public static class ScreenExtensions
{
    /// <summary>
    /// Переходит к модели представления
    /// </summary>
    public static IRoutableViewModel NavigateTo(this IScreen screen, IRoutableViewModel viewModel)
    {
        // The command's observable does nothing until it is subscribed. Without Subscribe, no
        // navigation happens.
        screen.Router.Navigate.Execute(viewModel).Subscribe();
        return viewModel;
    }

    /// <summary>
    /// Возвращает на предыдущий экран; с первого экрана убирает его из стека, и окно закрывается
    /// </summary>
    public static void Back(this IScreen screen)
    {
        // With an empty stack, Back does nothing.
        if (screen.Router.NavigationStack.Count > 1)
            screen.Router.NavigateBack.Execute().Subscribe();
        else if (screen.Router.NavigationStack.Count == 1)
            screen.Router.NavigationStack.RemoveAt(0);
    }
}

// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — проверка прав администратора.
using Autofac;
using Resto.Front.Api;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;

namespace Plugin.Sdk.Wpf.Extensions;

public static class ViewManagerExtensions
{
    public static bool CheckAdminPermission(this IViewManager viewManager)
    {
        var operations = PluginContext.Container.Resolve<IOperationService>();
        if (operations.IsAdministrator(PluginContext.Container.Resolve<ICredentials>())) return true;

        var pin = viewManager.ShowKeyboard("Введите пин-код администратора");
        var credentials = string.IsNullOrEmpty(pin) ? null : operations.AuthenticateByPin(pin);
        return credentials != null && operations.IsAdministrator(credentials);
    }
}

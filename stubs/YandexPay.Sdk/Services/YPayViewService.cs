// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — окна настройки Яндекс Пэй через диалоги ввода терминала.
using Resto.Front.Api.UI;
using YandexPay.Sdk.Interfaces;
using YandexPay.Sdk.Models;

namespace YandexPay.Sdk.Services;

public sealed class YPayViewService : IYPayViewService
{
    private readonly IViewManager _viewManager;

    public YPayViewService(IViewManager viewManager)
    {
        _viewManager = viewManager;
    }

    public YPayConfiguration ShowConfigurationView(YPayConfiguration current)
    {
        var token = _viewManager.ShowKeyboard("Яндекс Пэй: токен авторизации", current?.AuthorizationToken);
        if (token == null) return null;
        var branch = _viewManager.ShowKeyboard("Яндекс Пэй: идентификатор филиала", current?.BranchId);
        if (branch == null) return null;
        var prefix = _viewManager.ShowKeyboard("Яндекс Пэй: префикс заказа", current?.OrderPrefix);
        if (prefix == null) return null;
        var software = _viewManager.ShowKeyboard("Яндекс Пэй: авторизация ПО", current?.SoftwareAuthorization);
        if (software == null) return null;
        var server = _viewManager.ShowKeyboard("Яндекс Пэй: сервер (пусто — не менять)", current?.Server);
        if (server == null) return null;

        return new YPayConfiguration
        {
            AuthorizationToken = token.Trim(),
            BranchId = branch.Trim(),
            OrderPrefix = prefix.Trim(),
            SoftwareAuthorization = software.Trim(),
            Server = server.Trim(),
            SerialPortName = current?.SerialPortName,
            ApiVersion = current?.ApiVersion ?? Enums.YPayApiVersion.V1,
            CashRegister = current?.CashRegister
        };
    }

    public YPayConfiguration ShowScannerConfiguration()
    {
        var port = _viewManager.ShowKeyboard("Последовательный порт сканера");
        return string.IsNullOrWhiteSpace(port) ? null : new YPayConfiguration { SerialPortName = port.Trim() };
    }
}

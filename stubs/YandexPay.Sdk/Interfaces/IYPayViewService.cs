// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — окна настройки Яндекс Пэй.
using YandexPay.Sdk.Models;

namespace YandexPay.Sdk.Interfaces;

public interface IYPayViewService
{
    YPayConfiguration ShowConfigurationView(YPayConfiguration current);

    YPayConfiguration ShowScannerConfiguration();
}

// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — обработчик смены экрана терминала (плагин его исключает).
using Plugin.Sdk.Interfaces;

namespace YandexPay.Sdk.EventHandlers;

public sealed class ScreenChangeHandler : IEventsHandler
{
    public void Dispose()
    {
    }
}

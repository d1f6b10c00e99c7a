// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — платёжный процессор Яндекс Пэй (оплат здесь нет).
namespace YandexPay.Sdk.Processors;

/// <summary>Платёжный процессор Яндекс Пэй. Сервис оплаты недоступен: стенд ничего не проводит.</summary>
public sealed class YPayPaymentProcessor
{
}

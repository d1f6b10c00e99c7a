// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — платёжный процессор Яндекс Пэй (оплат здесь нет).
namespace YandexPay.Sdk.Processors;

public sealed class YPayPaymentProcessor
{
}

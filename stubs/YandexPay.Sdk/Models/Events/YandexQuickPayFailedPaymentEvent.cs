// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — событие неуспешной быстрой оплаты.
using System;

namespace YandexPay.Sdk.Models.Events;

/// <summary>Быстрая оплата заказа через Яндекс Пэй не прошла.</summary>
public class YandexQuickPayFailedPaymentEvent
{
    public Guid OrderId { get; set; }
    public string FailedReasonCode { get; set; }
}

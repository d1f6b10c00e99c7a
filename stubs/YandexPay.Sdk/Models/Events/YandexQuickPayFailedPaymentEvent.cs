// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — событие неуспешной быстрой оплаты.
using System;

namespace YandexPay.Sdk.Models.Events;

public class YandexQuickPayFailedPaymentEvent
{
    public Guid OrderId { get; set; }
    public string FailedReasonCode { get; set; }
}

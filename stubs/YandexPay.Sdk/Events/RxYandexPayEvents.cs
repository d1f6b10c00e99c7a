// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — поток событий Яндекс Пэй.
using System;
using System.Reactive.Subjects;
using YandexPay.Sdk.Models.Events;

namespace YandexPay.Sdk.Events;

public static class RxYandexPayEvents
{
    private static readonly Subject<YandexQuickPayFailedPaymentEvent> FailedPayments = new();

    public static IObservable<YandexQuickPayFailedPaymentEvent> QuickPayFailedPaymentEvents => FailedPayments;

    public static void PublishQuickPayFailedPayment(YandexQuickPayFailedPaymentEvent e) => FailedPayments.OnNext(e);
}

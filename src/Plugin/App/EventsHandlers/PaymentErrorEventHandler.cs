/*
 * Turns failed Yandex quick-pay payments into guest tags. The constructor subscribes to the static
 * failed-payment stream and starts listening at once, with no separate start call. Each event that
 * passes is logged, matched to its order, and then to the order's guest. A tag naming the failure
 * reason is added to that guest. The subscription lives in a CompositeDisposable that Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Plugin.App.Interfaces;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using ReactiveUI;
using Resto.Front.Api;
using Serilog;
using YandexPay.Sdk.Events;
using YandexPay.Sdk.Models.Events;

namespace Plugin.App.EventsHandlers
{
    [Precreation]
    public sealed class PaymentErrorEventHandler : IEventsHandler, IDisposable
    {
        private readonly IOperationService _operationService;
        private readonly ISailPlayUserService _userService;
        private readonly IOrderUserService _orderUserService;
        private readonly ILogger _logger;
        /// <summary>
        /// Owns the event subscription, so Dispose can end it.
        /// </summary>
        private readonly CompositeDisposable _disposable = new CompositeDisposable();

        public PaymentErrorEventHandler(
            IOperationService operationService,
            ISailPlayUserService userService,
            IOrderUserService orderUserService,
            ILogger logger)
        {
            _operationService = operationService;
            _userService = userService;
            _orderUserService = orderUserService;
            _logger = logger;

            // Throttle passes an event only after 500 ms with no newer one. In a burst, only the
            // last event reaches ErrorHandler, even when the earlier ones name other orders.
            RxYandexPayEvents.QuickPayFailedPaymentEvents
                .WhereNotNull()
                .Throttle(500.Milliseconds())
                .Subscribe(ErrorHandler)
                .DisposeWith(_disposable);
        }

        private void ErrorHandler(YandexQuickPayFailedPaymentEvent e)
        {
            _logger.Information("QuickPay Failed Payment Event: {@e}", e);
            var order = _operationService.TryGetOrderById(e.OrderId);

            // An event whose order the operation service cannot find is logged and then dropped.
            if (order == null)
            {
                return;
            }

            var userData = _orderUserService.GetUserData(order);
            if (userData != null)
            {
                // The tag is YA.PAY.ERROR. followed by the reason code, and OriginUserId goes in
                // as the card argument. The bool that TryAddTagsToUser returns is not checked.
                _userService.TryAddTagsToUser(
                    new List<string>
                    {
                        $"YA.PAY.ERROR.{e.FailedReasonCode}"
                    },
                    userData.Phone,
                    userData.OriginUserId);
            }
        }

        /// <summary>
        /// Ends the subscription, so no further events reach ErrorHandler.
        /// </summary>
        public void Dispose()
        {
            _disposable?.Dispose();
        }
    }
}

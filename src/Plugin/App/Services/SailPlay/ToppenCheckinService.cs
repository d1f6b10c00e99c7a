/*
 * Handles scans that the validate service accepts as Toppen check-in keys. The key is looked up
 * through the payload client, and a non-empty JSON object payload is re-serialized to a compact
 * string. That string is handed to IQuickCheckinService.TryHandleAndNavigate with tryNavigateOnly
 * set, so quick check-in skips its own format check. OnBarcodeScanned is subscribed in the
 * constructor; TryHandleAndNavigate gives the same path to direct callers and also passes a
 * screen. Dispose ends the subscription.
 */
using System;
using Clients.Payload.Interfaces;
using Clients.Payload.Models;
using Newtonsoft.Json.Linq;
using Plugin.App.Interfaces;
using Plugin.Sdk.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using ReactiveUI;
using Serilog;

namespace Plugin.App.Services.SailPlay
{
    public class ToppenCheckinService : IDisposable, IToppenCheckinService
    {
        private readonly IDisposable _subscription;
        private readonly IQuickCheckinService _quickCheckinService;
        private readonly IValidateService _validateService;
        private readonly INotificationService _notificationService;
        private readonly IPayloadClient _payloadClient;
        private readonly ILogger _logger;

        public ToppenCheckinService(IQuickCheckinService quickCheckinService, IValidateService validateService, IPayloadClient payloadClient, INotificationService notificationService, ILogger logger)
        {
            _quickCheckinService = quickCheckinService;
            _payloadClient = payloadClient;
            _notificationService = notificationService;
            _validateService = validateService;
            _logger = logger;

            _subscription = _notificationService.OrderEditBarcodeScanned.Subscribe(OnBarcodeScanned);
        }

        /// <summary>
        /// Returns false only when the scan is not a Toppen key. Any accepted key returns true,
        /// even when the payload is empty, the check-in fails or an exception is caught, and the
        /// quick check-in result is ignored.
        /// </summary>
        public bool OnBarcodeScanned((string ScanValue, IOrder Order, IOperationService OperationService, IViewManager ViewManager) tuple)
        {
            _logger.Information("[ToppenCheckin] iiko barcode scanned: {ScanValue}", tuple.ScanValue);

            if (!_validateService.ToppenCheckin(tuple.ScanValue))
            {
                return false;
            }

            try
            {
                _logger.Information("[ToppenCheckin] Получаем QuickCheckin пэйлоад по ключу из топпена: {Barcode}", tuple.ScanValue);
                var quickCheckin = GetQuickCheckinValueFromPayload(tuple.ScanValue);

                if (!string.IsNullOrEmpty(quickCheckin))
                {
                    // tryNavigateOnly skips the QuickCheckin validation, which the fetched payload
                    // string is not put through.
                    _quickCheckinService.TryHandleAndNavigate(quickCheckin, tuple.Order, tuple.ViewManager, tuple.OperationService, tryNavigateOnly: true);
                }
                else
                {
                    _logger.WithoutSentry().Error("[ToppenCheckin] Не удалось получить строку быстрого чекина из пэйлоада");
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "При обработке сценария быстрого чекина через код топпена произошла ошибка");
            }

            return true;
        }

        /// <summary>
        /// Same flow as OnBarcodeScanned, with an optional screen passed on for navigation.
        /// </summary>
        public bool TryHandleAndNavigate(string scanValue, IOrder order, IViewManager viewManager, IOperationService operationService = null, IScreen screen = null)
        {
            _logger.Information("[ToppenCheckin] iiko barcode scanned: {ScanValue}", scanValue);

            if (!_validateService.ToppenCheckin(scanValue))
            {
                return false;
            }

            try
            {
                _logger.Information("[ToppenCheckin] Получаем QuickCheckin пэйлоад по ключу из топпена: {Barcode}", scanValue);
                var quickCheckin = GetQuickCheckinValueFromPayload(scanValue);

                if (!string.IsNullOrEmpty(quickCheckin))
                {
                    _quickCheckinService.TryHandleAndNavigate(quickCheckin, order, viewManager, operationService, screen, tryNavigateOnly: true);
                }
                else
                {
                    _logger.WithoutSentry().Error("[ToppenCheckin] Не удалось получить строку быстрого чекина из пэйлоада");
                }
            }
            catch (Exception exception)
            {
                _logger.Error(exception, "При обработке сценария быстрого чекина через код топпена произошла ошибка");
            }

            return true;
        }

        /// <summary>
        /// Blocks the calling thread on the async lookup by running it on the thread pool and
        /// waiting for the result. Exceptions from the lookup propagate to the callers' catch
        /// blocks. Null comes back when the response is null, the payload is not a JObject, or the
        /// object has no properties. Otherwise the payload is returned as single-line JSON.
        /// </summary>
        private string GetQuickCheckinValueFromPayload(string key)
        {
            var payloadResponse = System.Threading.Tasks.Task.Run(() =>
            {
                return _payloadClient.GetInfoAsync(key, 10);
            }).GetAwaiter().GetResult();
            if (payloadResponse?.Payload is JObject payload && payload.HasValues)
            {
                return payload.ToString(Newtonsoft.Json.Formatting.None);
            }
            return null;
        }

        public void Dispose()
        {
            // Detaches OnBarcodeScanned so scans no longer reach this instance.
            _subscription?.Dispose();
        }
    }
}

/*
 * Handles quick check-in QR codes scanned while an order is being edited. The constructor
 * subscribes OnBarcodeScanned to the notification service's barcode stream, and outside callers
 * can use TryHandleAndNavigate. Both routes strip an optional prefix and deserialize the rest into
 * QuickCheckinData. HandleAndNavigate then starts or clears the Yandex Pay token on the order and
 * adds the guest by phone or card. After that it copies an embedded order, applies a promocode,
 * and opens the loyalty view or the anonymous promocode view. Failures come back as false, after a
 * warning, an error message or a dialog.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;

using Autofac;

using Clients.SailPlay;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Models;

using Newtonsoft.Json;

using Plugin.App.Enums;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.App.Models.SailPlay;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf;
using Plugin.Sdk.Wpf.Extensions;
using Plugin.Sdk.Wpf.Interfaces;

using ReactiveUI;

using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;
using Resto.Front.Api.UI;

using Serilog;

using YandexPay.Sdk.Enums;
using YandexPay.Sdk.Extensions;
using YandexPay.Sdk.Interfaces;

namespace Plugin.App.Services.SailPlay
{
    public sealed class QuickCheckinService : IQuickCheckinService, IDisposable
    {
        /// <summary>
        /// Kept so Dispose can detach OnBarcodeScanned; until then every scanned barcode reaches
        /// this instance.
        /// </summary>
        private readonly IDisposable _subscription;
        private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
        private readonly IViewService _viewService;
        private readonly ISailPlayOrderDuplicateService _orderDuplicateService;
        private readonly ISailPlayUserService _sailPlayUserService;
        private readonly IOrderUserService _orderUserService;
        private readonly IOperationService _operationService;
        private readonly IValidateService _validateService;
        private readonly IOrderPromocodeService _promocodeService;
        private readonly IExternalDataService _externalDataService;
        private readonly IDialogService _dialogService;
        private readonly INotificationService _notificationService;
        private readonly ILogger _logger;
        private readonly WindowOptions _windowOptions;

        public QuickCheckinService(RemoteConfigurationService<SailPlayPluginConfig> configurationService,
            IViewService viewService,
            ISailPlayOrderDuplicateService duplicateService, ISailPlayUserService sailPlayUserService,
            IOrderUserService orderUserService, IOperationService operationService,
            IValidateService validateService, IOrderPromocodeService promocodeService,
            IExternalDataService externalDataService, IDialogService dialogService, INotificationService notificationService, ILogger logger)
        {
            _configurationService = configurationService;
            _notificationService = notificationService;
            _viewService = viewService;
            _orderDuplicateService = duplicateService;
            _sailPlayUserService = sailPlayUserService;
            _orderUserService = orderUserService;
            _operationService = operationService;
            _externalDataService = externalDataService;
            _validateService = validateService;
            _promocodeService = promocodeService;
            _dialogService = dialogService;
            _logger = logger;
            // One options object is shared by both navigation targets below.
            _windowOptions = new WindowOptions { OpenKind = OpenKind.WithoutActionChoice };

            _subscription = _notificationService.OrderEditBarcodeScanned.Subscribe(OnBarcodeScanned);
        }

        /// <summary>
        /// Strips a single leading "s_p:" and deserializes the remainder; for example "s_p:{...}"
        /// becomes "{...}" before parsing. Malformed JSON, or a null scanValue failing on
        /// StartsWith inside the try, is logged and turned into null, which callers treat as an
        /// invalid code.
        /// </summary>
        public QuickCheckinData ConvertFromBarcode(string scanValue)
        {
            try
            {
                if (scanValue.StartsWith("s_p:"))
                {
                    scanValue = scanValue.Remove(0, "s_p:".Length);
                }

                _logger.Information("QuickCheckin QR scanned: {@QR}", scanValue);
                return JsonConvert.DeserializeObject<QuickCheckinData>(scanValue);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to convert scanned QuickCheckin QR code, ErrorMessage: {ErMsg}", e.Message);
                return null;
            }
        }

        /// <summary>
        /// With tryNavigateOnly true the QuickCheckin format check is skipped. ToppenCheckinService
        /// uses this for payload strings it fetched itself, which are already JSON.
        /// </summary>
        public bool TryHandleAndNavigate(string scanValue, IOrder order, IViewManager viewManager,
            IOperationService operationService = null, IScreen screen = null, bool tryNavigateOnly = false)
        {

            if (!_validateService.QuickCheckin(scanValue) && !tryNavigateOnly)
            {
                return false;
            }

            return HandleAndNavigate(scanValue, order, viewManager, operationService, screen);
        }

        private bool HandleAndNavigate(string scanValue, IOrder order, IViewManager viewManager,
            IOperationService operationService = null, IScreen screen = null)
        {
            // Falls back to the injected operation service when the caller passes none, so all
            // messages below always have a target.
            operationService ??= _operationService;
            var qrCodeData = ConvertFromBarcode(scanValue);
            if (qrCodeData == null)
            {
                operationService.AddWarningMessage("Отсканирован некорректный qr-код");
                return false;
            }

            // This runs before the guest lookup, so the token change happens even if the guest
            // later fails. A non-blank token starts a session; otherwise RemoveYToken is called
            // for the order.
            if (!string.IsNullOrWhiteSpace(qrCodeData?.GuestInfo?.YandexPaymentToken))
            {
                PluginContext.Container.Resolve<IYPayService>().StartSession(order, qrCodeData.GuestInfo.YandexPaymentToken,
                    operationService, true);
            }
            else
            {
                PluginContext.Container.Resolve<IYPayService>().RemoveYToken(order,true, operationService);
            }

            // Guest branch: the user must be added first, and a failure stops everything before
            // the order copy or promocode. Once the user is added it returns true after
            // navigating, even if the promocode is rejected.
            if (qrCodeData.HasGuest())
            {
                if (!TryAddUser(qrCodeData, operationService, order))
                {
                    operationService.AddErrorMessage("Не удалось получить информацию о госте.");
                    return false;
                }

                if (qrCodeData.HasOrder())
                {
                    _orderDuplicateService.DuplicateSailPlayOrder(order, qrCodeData.Order, operationService, viewManager);
                }

                if (qrCodeData.HasPromocode())
                {
                    // The promocode check gets the normalized phone here, and none in the
                    // anonymous branch.
                    TryApplyPromocode(qrCodeData.Promocode, order, qrCodeData.GuestInfo.PhoneNumberNormalize);
                }

                _viewService.ShowOrNavigateToLoyalty(screen, order, viewManager, operationService, _windowOptions);
                return true;
            }

            // Anonymous branch: it navigates only when the promocode was applied. A code with
            // neither a guest nor a promocode gets the invalid-code warning. A rejected promocode
            // returns false with only the dialog from TryApplyPromocode.
            if (qrCodeData.HasPromocode())
            {
                if (TryApplyPromocode(qrCodeData.Promocode, order))
                {
                    _viewService.ShowOrNavigateToAnonymousPromocode(screen, order, viewManager, operationService, _windowOptions);
                    return true;
                }
            }
            else
            {
                operationService.AddWarningMessage("Отсканирован некорректный qr-код");
            }

            return false;
        }

        private bool OnBarcodeScanned((string ScanValue, IOrder Order, IOperationService OperationService, IViewManager ViewManager) arg)
        {
            // A disabled plugin ignores every scan and reports it unhandled.
            if (_configurationService.Get().PluginDisabled)
            {
                return false;
            }
            _logger.Information("[QC] iiko barcode scanned: {ScanValue}", arg.ScanValue);
            try
            {
                // The configured scan rule rewrites the raw scan before validation; arg is a
                // value-tuple copy, so only this method sees the new value.
                arg.ScanValue = arg.ScanValue.UseScanRule(_configurationService.Get());

                if (TryHandleAndNavigate(arg.ScanValue, arg.Order, arg.ViewManager, arg.OperationService))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception in handling is logged with the order number and reported as
                // unhandled (false).
                _logger.Error(e, "При обработке сценария быстрого чекина для заказа №{Number} произошла ошибка: {Message}", arg.Order.Number, e.Message);
            }

            return false;
        }

        /// <summary>
        /// A non-empty raw PhoneNumber takes precedence and is looked up in its normalized form;
        /// otherwise CodeNumber is used as a card. Only a non-null response with Success status
        /// counts.
        /// </summary>
        private bool TryAddUser(QuickCheckinData quickCheckin, IOperationService operationService, IOrder order)
        {
            UserData userData;
            CheckInType checkInType;
            if (!string.IsNullOrEmpty(quickCheckin.GuestInfo.PhoneNumber))
            {
                userData = _sailPlayUserService.GetUserDataByPhone(quickCheckin.GuestInfo.PhoneNumberNormalize);
                checkInType = CheckInType.Phone;
            }
            else
            {
                userData = _sailPlayUserService.GetUserData(quickCheckin.GuestInfo.CodeNumber);
                checkInType = CheckInType.Card;
            }

            if (userData != null && userData.Status == ResponceStatus.Success)
            {
                _orderUserService.AddUser(order, userData, checkInType, operationService, false);
                // Re-reads the order after AddUser so CustomerIds is read from a freshly fetched
                // order. The reassignment is local and does not change the caller's order.
                order = operationService.TryGetOrderById(order.Id);
                if (order.CustomerIds?.Any() ?? false)
                {
                    // When several customers are attached, only the first id becomes the token
                    // client id.
                    order.SetTokenClientId(order.CustomerIds.First().ToString(), _externalDataService);
                }

                return true;
            }

            _logger.WithoutSentry().Warning("[QuickCheckin] Не удалось получить информацию о клиенте: {@UserData}", userData);
            return false;
        }

        /// <summary>
        /// Returns true only when CheckPromocode gives Ok and AddPromocode succeeds. NotFound,
        /// NotAvailable and any other status each show their own dialog. An unexpected exception is
        /// only logged, and all these paths return false.
        /// </summary>
        private bool TryApplyPromocode(string promocode, IOrder order, string phone = null)
        {
            try
            {
                var result = _promocodeService.CheckPromocode(promocode, phone);

                if (result == PromocodeStatus.Ok)
                {
                    try
                    {
                        // The order is fetched through the injected _operationService, not the
                        // caller's operation service, before the promocode is added.
                        order = _operationService.GetOrderById(order.Id);

                        _promocodeService.AddPromocode(order, promocode);
                    }
                    catch (EntityAlreadyInUseException)
                    {
                        _dialogService.ShowNotification("Ошибка добавления промокода", "Промокод не был добавлен.", "ОК");
                        return false;
                    }

                    return true;
                }

                switch (result)
                {
                    case PromocodeStatus.NotFound:
                        {
                            _dialogService.ShowNotification("Ошибка добавления промокода", "Промокод не был найден.",
                                "ОК");
                            break;
                        }
                    case PromocodeStatus.NotAvailable:
                        {
                            _dialogService.ShowNotification("Ошибка добавления промокода", "Промокод не доступен.",
                                "ОК");
                            break;
                        }
                    default:
                        {
                            _dialogService.ShowNotification("Ошибка добавления промокода", "Промокод не был добавлен.",
                                "ОК");
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, e.Message);
            }

            return false;
        }

        public void Dispose()
        {
            // Stops this instance from receiving further scans.
            _subscription?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}

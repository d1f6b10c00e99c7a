/*
 * Adds the loyalty button to the order edit screen and four plugin-menu buttons: SailPlay
 * configuration, scanner setup, Yandex Pay setup and an external-data test. The loyalty button is
 * added only while the remote configuration says the plugin is enabled. A subscription to
 * configuration changes removes it or adds it again, so its handle is kept apart from the
 * composite that holds the fixed buttons. The configuration dialogs read the current remote
 * config, copy the edited fields into it and save it back. The test button keeps its order id,
 * counter and key list in fields, guarded by one lock.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Autofac;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Attributes;
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models.CacheOptions;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf.Extensions;
using Plugin.Sdk.Wpf.Interfaces;
using ReactiveUI;
using ReactiveUI.Wpf;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using Serilog;
using YandexPay.Sdk.Interfaces;

#endregion

namespace Plugin.App.EventsHandlers;

[Precreation]
public sealed class PluginButtonHandler : IEventsHandler
{
    /// <summary>
    /// Owns the menu buttons and the configuration-change subscription for the handler's whole
    /// life; all of them are released together in Dispose.
    /// </summary>
    private readonly CompositeDisposable _subscription = [];
    private readonly IOperationService _operations;
    private readonly IViewService _viewService;
    private readonly IDialogService _dialogService;
    private readonly IExternalDataService _externalDataService;
    private readonly ILogger _logger;
    private readonly ILifetimeScope _scope;
    private readonly IOrderUserService _orderUserService;
    private readonly IYPayViewService _yPayViewService;
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
    /// <summary>
    /// The test state below lives across presses of the test button and is touched only under
    /// _externalDataTestLock; it is reset when the chosen order disappears.
    /// </summary>
    private Guid? _testOrderId;
    private int _testPublicKeyCounter;
    private readonly object _externalDataTestLock = new();
    private readonly List<string> _testPublicKeys = [];

    public PluginButtonHandler(ILifetimeScope lifetimeScope)
    {
        _operations = lifetimeScope.Resolve<IOperationService>();
        _viewService = lifetimeScope.Resolve<IViewService>();
        _dialogService = lifetimeScope.Resolve<IDialogService>();
        _externalDataService = lifetimeScope.Resolve<IExternalDataService>();
        _logger = lifetimeScope.Resolve<ILogger>();
        _orderUserService = lifetimeScope.Resolve<IOrderUserService>();
        _configurationService = lifetimeScope.Resolve<RemoteConfigurationService<SailPlayPluginConfig>>();
        _yPayViewService = lifetimeScope.Resolve<IYPayViewService>();
        _scope = lifetimeScope;

        // Only the initial state is read here; later enable or disable changes arrive through the
        // Changed stream below.
        if (!_configurationService.Get().PluginDisabled)
        {
            _loyaltyBtnSubscription = _operations.AddButtonToOrderEditScreen("Лояльность", OnLoyaltyButton);
        }
        // The null checks on _loyaltyBtnSubscription make the toggle idempotent: repeated
        // "disabled" configs leave no button, and repeated "enabled" configs never add a second
        // one.
        _configurationService.Changed
            .WhereNotNull()
            .Throttle(TimeSpan.FromSeconds(1)) //Маленькая пауза чтобы конфигуратор сначала завершил работу. Особенность RemoteConfigurationService.
            .Subscribe(conf =>
            {
                // выключение плагина.
                if (conf.PluginDisabled && _loyaltyBtnSubscription != null)
                {
                    _loyaltyBtnSubscription?.Dispose();
                    _loyaltyBtnSubscription = null;
                }
                // включение плагина.
                else if (!conf.PluginDisabled && _loyaltyBtnSubscription == null)
                {
                    _loyaltyBtnSubscription = _operations.AddButtonToOrderEditScreen("Лояльность", OnLoyaltyButton);
                }

            })
            .DisposeWith(_subscription);

        //Настройки плагина.
        _operations.AddButtonToPluginsMenu("Конфигурация SailPlay", OpenSailPlayConfigurator)
            .DisposeWith(_subscription);
        _operations.AddButtonToPluginsMenu("Оплата без кассира. Настройка сканнера.", OpenScannerConfigurator)
                .DisposeWith(_subscription);
        _operations.AddButtonToPluginsMenu("Яндекс Пэй (Быстрая оплата): Настройка", ShowYQPayConfiguration)
                .DisposeWith(_subscription);
        _operations.AddButtonToPluginsMenu("Тест ExternalData", TestExternalData)
            .DisposeWith(_subscription);


    }

    /// <summary>
    /// The tuple argument is unused; the dialog is seeded with the current Yandex Pay config and
    /// returns null when nothing is to be saved.
    /// </summary>
    private void ShowYQPayConfiguration((IViewManager ViewManager, IReceiptPrinter ReceiptPrinter) obj)
    {
        var newConfig = _yPayViewService.ShowConfigurationView(_configurationService.Get().YaPayConfig);
        _logger.Information("[D] get new configuration: Server {Server}, BranchId {BranchId}, OrderPrefix {OrderPrefix}",
            newConfig?.Server, newConfig?.BranchId, newConfig?.OrderPrefix);
        if (newConfig != null)
        {
            var conf = _configurationService.Get();
            // Only these fields are copied onto the live config object, so other Yandex Pay
            // settings such as SerialPortName keep their stored values.
            conf.YaPayConfig.AuthorizationToken = newConfig.AuthorizationToken;
            conf.YaPayConfig.BranchId = newConfig.BranchId;
            conf.YaPayConfig.OrderPrefix = newConfig.OrderPrefix;
            conf.YaPayConfig.SoftwareAuthorization = newConfig.SoftwareAuthorization;
            // A blank server entry keeps the existing server value instead of clearing it; the
            // other copied fields are overwritten even when empty.
            if (!string.IsNullOrWhiteSpace(newConfig.Server))
            {
                conf.YaPayConfig.Server = newConfig.Server;
            }

            _configurationService.Save(conf);
        }
    }
    private void OpenScannerConfigurator((IViewManager ViewManager, IReceiptPrinter ReceiptPrinter) tuple)
    {
        var newConfig = _yPayViewService.ShowScannerConfiguration();
        if (newConfig != null)
        {
            var conf = _configurationService.Get();
          // Only the serial port name is taken from the scanner dialog; the rest of the Yandex Pay
          // config is saved unchanged.
          conf.YaPayConfig.SerialPortName = newConfig.SerialPortName;
            _configurationService.Save(conf);
        }
    }

    /// <summary>
    /// Resolved from the scope on every access, so each read may return whatever instance the
    /// container registration provides.
    /// </summary>
    public ILoyaltySailPlayService LoyaltyService => _scope.Resolve<ILoyaltySailPlayService>();

    private void OnLoyaltyButton((IOrder Order, IOperationService Service, IViewManager ViewManager) arg)
    {
        try
        {
            // Delivery orders get no loyalty UI at all; the button silently does nothing for them.
            if (arg.Order is IDeliveryOrder)
            {
                return;
            }

            // The action choice is skipped only when the config allows it and the order already
            // has a client attached; otherwise the user first picks an action.
            if (_configurationService.Get().SkipActionChoice && _orderUserService.GetOrderClient(arg.Order) != null)
            {
                _viewService.ShowLoyaltyDialog(arg.ViewManager, arg.Service, arg.Order,
                    new WindowOptions
                    {
                        OpenKind = OpenKind.WithoutActionChoice
                    });
                return;
            }

            _viewService.ShowActionChoiceDialog(arg.ViewManager, arg.Service, arg.Order);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception e)
        {
            _logger.Error(e, e.Message);
        }
    }

    private void OpenSailPlayConfigurator((IViewManager ViewManager, IReceiptPrinter ReceiptPrinter) arg)
    {
        try
        {
            // Configuration needs an admin PIN check; a non-admin gets a notification and no
            // configurator.
            if (arg.ViewManager.CheckAdminPermission())
            {
                _viewService.ShowSailPlayConfigurator(arg.ViewManager);
            }
            else
            {
                _dialogService.ShowNotification("Ошибка", "Для конфигурации плагина необходимо использовать пин код пользователя с правами администратора.", "Назад");
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, e.Message);
        }
    }

    private void TestExternalData((IViewManager ViewManager, IReceiptPrinter ReceiptPrinter) arg)
    {
        try
        {
            // The lock serialises presses, so the counter, key list and fixed order id always
            // change together.
            lock (_externalDataTestLock)
            {
                if (_testOrderId == null)
                {
                    // The first press fixes the test order to the most recently opened order,
                    // since orders are sorted by OpenTime descending; later presses reuse that id.
                    var firstOpenedOrder = _operations.GetOrders(false)
                        .OrderByDescending(o => o.OpenTime)
                        .FirstOrDefault();

                    if (firstOpenedOrder == null)
                    {
                        _dialogService.ShowNotification("Тест ExternalData", "Не найдено ни одного заказа.", "Ок");
                        return;
                    }

                    _testOrderId = firstOpenedOrder.Id;
                }

                var foundOrder = _operations.TryGetOrderById(_testOrderId.Value);
                if (foundOrder == null)
                {
                    _logger.Warning("[ExternalDataDebug] Зафиксированный заказ {OrderId} не найден. Состояние теста сброшено.", _testOrderId.Value);
                    _testOrderId = null;
                    // Clearing the counter and key list along with the id makes the next press
                    // start a fresh sequence on a newly chosen order.
                    _testPublicKeyCounter = 0;
                    _testPublicKeys.Clear();
                    _dialogService.ShowNotification("Тест ExternalData", "Зафиксированный заказ не найден. Тест сброшен.", "Ок");
                    return;
                }

                // Each press sets one new public key and then deletes every key from earlier
                // presses. Press 1 sets public1 and deletes nothing; press 2 sets public2 and
                // deletes public1; press 3 sets public3 and deletes public1 and public2. The list
                // is never trimmed, so earlier keys are deleted again on each press.
                _testPublicKeyCounter++;
                var currentPublicKey = $"debug.external.public{_testPublicKeyCounter}";
                var publicPayload = $"public-{_testPublicKeyCounter}-{DateTime.UtcNow:O}";
                _externalDataService.SetOrderExternalData(
                    currentPublicKey,
                    publicPayload,
                    foundOrder,
                    new ExternalDataCacheOptions { IsPublic = true });

                foreach (var publicKey in _testPublicKeys)
                {
                    _externalDataService.DeleteOrderExternalData(publicKey, foundOrder);
                }

                _logger.Information(
                    "[ExternalDataDebug] Нажатие #{PressNum}. Order [{Number}:{Id}], установлен ключ {CurrentKey}, удалены ключи: {Keys}",
                    _testPublicKeyCounter,
                    foundOrder.Number,
                    foundOrder.Id,
                    currentPublicKey,
                    string.Join(", ", _testPublicKeys));

                _dialogService.ShowNotification(
                    "Тест ExternalData",
                    $"Нажатие #{_testPublicKeyCounter}\nOrder [{foundOrder.Number}:{foundOrder.Id}]\nУстановлен: {currentPublicKey}\nУдалены: {string.Join(", ", _testPublicKeys)}",
                    "Ок");
                // Added only after the log entry and notification, so the "deleted" list they show
                // never includes the key set by this press. If an earlier step throws, the counter
                // has already advanced but the key is not recorded.
                _testPublicKeys.Add(currentPublicKey);
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "[ExternalDataDebug] Ошибка теста ExternalData");
            _dialogService.ShowNotification("Тест ExternalData", $"Ошибка: {e.Message}", "Ок");
        }
    }
    private IDisposable? _loyaltyBtnSubscription;
    public void Dispose()
    {
        // The loyalty button is disposed separately because it is not in _subscription; it may
        // already be null if the plugin was disabled.
        _loyaltyBtnSubscription?.Dispose();
        _subscription.Dispose();
        GC.SuppressFinalize(this);
    }

}

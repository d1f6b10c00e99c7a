/*
 * Opens the plugin's WPF windows and moves between their view models. Show methods start a new
 * AppRouterScreen on a dedicated STA thread, let a navigate callback push the first view model,
 * and block until the modal window closes. NavigateTo methods push a view model onto an existing
 * screen's router, handing it the services it needs. ShowOrNavigate methods choose between the two
 * based on whether a screen is passed. The static constructor maps each view model type to its
 * view in Splat's locator, which RoutedViewHost uses to resolve views.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Autofac;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.App.Models.SailPlay;
using Plugin.App.Wpf.Models;
using Plugin.App.Wpf.ViewModels;
using Plugin.App.Wpf.Views;
using Plugin.Sdk.Services;
using Plugin.Sdk.Wpf;
using Plugin.Sdk.Wpf.Interfaces;
using Plugin.Sdk.Wpf.ViewModels;
using ReactiveUI;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using Splat;
using ILogger = Serilog.ILogger;

namespace Plugin.App.Services;

/// <summary>
/// Окна плагина: открывает окно AppRouterScreen на первом экране или переходит по маршрутизатору открытого окна
/// </summary>
public class ViewService : IViewService
{
    private readonly ISailPlayUserService _sailPlayUserService;
    private readonly IOrderUserService _orderUserService;
    private readonly IOrderPromocodeService _promocodeService;
    private readonly ILoyaltySailPlayService _loyaltyService;
    private readonly IValidateService _validateService;
    private readonly IDialogService _dialogService;
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
    /// <summary>
    /// A factory, so credentials are obtained each time a view model is built rather than once when
    /// this service is constructed.
    /// </summary>
    private readonly Func<ICredentials> _credentials;
    private readonly ILogger _logger;

    /// <summary> Представления для моделей представления (их ищет RoutedViewHost) </summary>
    static ViewService()
    {
        // Each registration is a factory, so each resolve creates a new view instance. These
        // registrations run once, before the first use of the type.
        Locator.CurrentMutable.Register(() => new ActionChoiceView(), typeof(IViewFor<ActionChoiceViewModel>));
        Locator.CurrentMutable.Register(() => new GuestCheckinView(), typeof(IViewFor<GuestCheckinViewModel>));
        Locator.CurrentMutable.Register(() => new LoyaltyView(), typeof(IViewFor<LoyaltyViewModel>));
        Locator.CurrentMutable.Register(() => new AnonymousPromocodeView(), typeof(IViewFor<AnonymousPromocodeViewModel>));
        Locator.CurrentMutable.Register(() => new SailPlayConfiguratorView(), typeof(IViewFor<SailPlayConfiguratorViewModel>));
        Locator.CurrentMutable.Register(() => new SecondaryUserEditorView(), typeof(IViewFor<SecondaryUserEditorViewModel>));
        Locator.CurrentMutable.Register(() => new ModifyChangeView(), typeof(IViewFor<ModifyChangeViewModel>));
    }

    public ViewService(
        ISailPlayUserService sailPlayUserService,
        IOrderUserService orderUserService,
        IOrderPromocodeService promocodeService,
        ILoyaltySailPlayService loyaltyService,
        IValidateService validateService,
        IDialogService dialogService,
        RemoteConfigurationService<SailPlayPluginConfig> configurationService,
        Func<ICredentials> credentials,
        ILogger logger)
    {
        _sailPlayUserService = sailPlayUserService;
        _orderUserService = orderUserService;
        _promocodeService = promocodeService;
        _loyaltyService = loyaltyService;
        _validateService = validateService;
        _dialogService = dialogService;
        _configurationService = configurationService;
        _credentials = credentials;
        _logger = logger;
    }

    /// <summary>
    /// Opens a new window that starts on the action choice page.
    /// </summary>
    public void ShowActionChoiceDialog(IViewManager viewManager, IOperationService operationService, IOrder order) =>
        ShowWindow(screen => NavigateToActionChoiceDialog(screen, viewManager, operationService, order));

    /// <summary>
    /// Passes this service into the view model, so the page can navigate onward through the same
    /// service.
    /// </summary>
    public IRoutableViewModel NavigateToActionChoiceDialog(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, Action<Exception> onError = null) =>
        screen.NavigateTo(new ActionChoiceViewModel(screen, viewManager, operationService, order, this, _orderUserService));

    /// <summary>
    /// The onError callback goes to the checkin view model, which can report its own failures
    /// through it.
    /// </summary>
    public IRoutableViewModel NavigateToGuestCheckin(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, Action<Exception> onError) =>
        screen.NavigateTo(new GuestCheckinViewModel(screen, viewManager, operationService, order, this,
            _validateService, _sailPlayUserService, _orderUserService, onError, _logger));

    /// <summary>
    /// With no options or OpenKind.Default, the window starts on the action choice page. Any other
    /// OpenKind opens the loyalty page directly.
    /// </summary>
    public void ShowLoyaltyDialog(IViewManager viewManager, IOperationService operationService, IOrder order,
        WindowOptions windowOptions = default) =>
        ShowWindow(screen => (windowOptions?.OpenKind ?? OpenKind.Default) == OpenKind.Default
            ? NavigateToActionChoiceDialog(screen, viewManager, operationService, order)
            : NavigateToLoyalty(screen, viewManager, operationService, order, windowOptions));

    /// <summary>
    /// The bonus-use flag is read from configuration at navigation time, and the credentials
    /// factory is called at that point.
    /// </summary>
    public IRoutableViewModel NavigateToLoyalty(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, WindowOptions windowOptions = default) =>
        screen.NavigateTo(new LoyaltyViewModel(screen, viewManager, operationService, order, this,
            _orderUserService, _sailPlayUserService, _loyaltyService, _credentials(),
            _configurationService.Get().IsBonusesUse, _logger));

    public void ShowOrNavigateToLoyalty(IScreen screen, IOrder order, IViewManager viewManager,
        IOperationService operationService, WindowOptions windowOptions = default)
    {
        // With no screen, a new window is opened. Otherwise the loyalty page is pushed onto the
        // existing router.
        if (screen == null)
            ShowLoyaltyDialog(viewManager, operationService, order, windowOptions);
        else
            NavigateToLoyalty(screen, viewManager, operationService, order, windowOptions);
    }

    /// <summary>
    /// Opens a new window that starts on the anonymous promocode page.
    /// </summary>
    public void ShowAnonymousPromocode(IViewManager viewManager, IOperationService operationService, IOrder order,
        WindowOptions windowOptions = default) =>
        ShowWindow(screen => NavigateToAnonymousPromocode(screen, viewManager, operationService, order, windowOptions));

    public IRoutableViewModel NavigateToAnonymousPromocode(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, WindowOptions windowOptions = default) =>
        screen.NavigateTo(new AnonymousPromocodeViewModel(screen, operationService, order, _promocodeService,
            _dialogService, _logger));

    public void ShowOrNavigateToAnonymousPromocode(IScreen screen, IOrder order, IViewManager viewManager,
        IOperationService operationService, WindowOptions windowOptions = default)
    {
        // Same choice as ShowOrNavigateToLoyalty: a null screen opens a window, otherwise the page
        // is pushed onto the given screen.
        if (screen == null)
            ShowAnonymousPromocode(viewManager, operationService, order, windowOptions);
        else
            NavigateToAnonymousPromocode(screen, viewManager, operationService, order, windowOptions);
    }

    /// <summary>
    /// The configurator gets the configuration service itself rather than a configuration snapshot.
    /// </summary>
    public void ShowSailPlayConfigurator(IViewManager viewManager) =>
        ShowWindow(screen => screen.NavigateTo(new SailPlayConfiguratorViewModel(screen, _configurationService, _logger)));

    /// <summary>
    /// Credentials carried by the product item take priority. Only when they are null does the
    /// credentials factory supply the current ones.
    /// </summary>
    public IRoutableViewModel NavigateToModifyChangeDialog(IScreen screen, AddProductItem productItem,
        IReadOnlyList<IGroupModifier> modifiers) =>
        screen.NavigateTo(new ModifyChangeViewModel(screen, productItem, modifiers,
            productItem.Credentials ?? _credentials(), _logger));

    /// <summary>
    /// The secondary user editor gets both the iiko order user service and the SailPlay user
    /// service.
    /// </summary>
    public IRoutableViewModel NavigateToSecondaryUserEditor(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order) =>
        screen.NavigateTo(new SecondaryUserEditorViewModel(screen, operationService, order, _orderUserService,
            _sailPlayUserService, _logger));

    public IRoutableViewModel NavigateToNewCardDialog(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, Action<Exception> onError) =>
        throw new NotSupportedException();

    public IRoutableViewModel NavigateToOffers(RoutingState state, IScreen screen, IOperationService operationService,
        IOrder order) =>
        throw new NotSupportedException();

    public IRoutableViewModel NavigateToOrdersHistory(RoutingState state, IScreen screen, IOrder order) =>
        throw new NotSupportedException();

    public IRoutableViewModel NavigateToPointsHistory(RoutingState state, IScreen screen, IOrder order) =>
        throw new NotSupportedException();

    public IRoutableViewModel NavigateToRegistrationDialog(IScreen screen, IViewManager viewManager,
        IOperationService operationService, IOrder order, Action<Exception> onError) =>
        throw new NotSupportedException();

    public IRoutableViewModel NavigateToUserPrivilege(RoutingState state, IScreen screen, IOrder order) =>
        throw new NotSupportedException();

    public List<TagModel> ShowTagsEditDialog(IViewManager viewManager, string phone, string card) =>
        throw new NotSupportedException();

    public List<PromocodeModel> ShowPromocodesEditDialog(IViewManager viewManager, IOrder order, string phone = null) =>
        throw new NotSupportedException();

    /// <summary>
    /// Открывает модальное окно на своём STA-потоке, переходит к первому экрану и ждёт закрытия окна
    /// </summary>
    private void ShowWindow(Func<IScreen, IRoutableViewModel> navigate)
    {
        // Holds an exception from the window thread, so it can be logged on the calling thread
        // after Join.
        Exception error = null;
        var thread = new Thread(() =>
        {
            try
            {
                // Loads resources on the window thread before the screen is built. A null
                // container skips the load.
                PluginContext.Container?.Resolve<SimpleResourceService>().Load();
                var screen = new AppRouterScreen();
                navigate(screen);
                // ShowDialog blocks the window thread until the user closes the window.
                screen.ShowDialog();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        // WPF windows need a single-threaded apartment, and the apartment state must be set before
        // Start.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // The caller is blocked until the window closes. Errors are logged but not rethrown, so
        // the call returns normally even when the window failed.
        thread.Join();
        if (error != null)
            _logger.Error(error, "Не удалось показать окно плагина: {Message}", error.Message);
    }
}

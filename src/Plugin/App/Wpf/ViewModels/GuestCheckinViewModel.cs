/*
 * Finds a SailPlay guest from the text the cashier types and attaches that guest to the order. The
 * trimmed value is validated as a phone, a card or both. A phone is looked up first, in normalized
 * form, and the card lookup runs only if the phone lookup gave no successful result. A found guest
 * is added through the order-user service, and the window then opens loyalty with the order read
 * again by id. Problems appear in WarningText; exceptions are also logged and passed to the
 * onError callback.
 */
using System;
using System.Reactive;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Extensions;
using Plugin.App.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using Serilog;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM окна поиска гостя по телефону или номеру карты
/// </summary>
public class GuestCheckinViewModel : ReactiveObject, IRoutableViewModel
{
    private readonly IViewManager _viewManager;
    private readonly IOperationService _operationService;
    private readonly IOrder _order;
    private readonly IViewService _viewService;
    private readonly IValidateService _validateService;
    private readonly ISailPlayUserService _sailPlayUserService;
    private readonly IOrderUserService _orderUserService;
    private readonly Action<Exception> _onError;
    private readonly ILogger _logger;

    public GuestCheckinViewModel(
        IScreen screen,
        IViewManager viewManager,
        IOperationService operationService,
        IOrder order,
        IViewService viewService,
        IValidateService validateService,
        ISailPlayUserService sailPlayUserService,
        IOrderUserService orderUserService,
        Action<Exception> onError,
        ILogger logger)
    {
        HostScreen = screen;
        _viewManager = viewManager;
        _operationService = operationService;
        _order = order;
        _viewService = viewService;
        _validateService = validateService;
        _sailPlayUserService = sailPlayUserService;
        _orderUserService = orderUserService;
        _onError = onError;
        _logger = logger;

        // Check-in is enabled only for non-blank input, so Checkin can trim Value directly.
        CheckinCommand = ReactiveCommand.Create(Checkin,
            this.WhenAnyValue(x => x.Value, v => !string.IsNullOrWhiteSpace(v)));
        BackCommand = ReactiveCommand.Create(() => HostScreen.Back());
    }

    public string UrlPathSegment => "GuestCheckin";

    public IScreen HostScreen { get; }

    /// <summary>Введённый телефон или номер карты</summary>
    [Reactive]
    public string Value { get; set; }

    /// <summary>Предупреждение кассиру</summary>
    [Reactive]
    public string WarningText { get; set; }

    /// <summary>Найти гостя, добавить его в заказ и перейти к лояльности</summary>
    public ReactiveCommand<Unit, Unit> CheckinCommand { get; }

    /// <summary>Назад</summary>
    public ReactiveCommand<Unit, Unit> BackCommand { get; }

    private void Checkin()
    {
        try
        {
            var value = Value.Trim();
            // A value may pass both checks; in that case the phone lookup runs first and the card
            // lookup is the fallback.
            var isPhone = _validateService.Phone(value);
            var isCard = _validateService.Card(value);
            if (!isPhone && !isCard)
            {
                WarningText = "Неверный номер телефона или карты.";
                return;
            }

            UserData user = null;
            var checkInType = CheckInType.Unknown;
            if (isPhone)
            {
                // The phone is normalized before the lookup. "8 (999) 123-45-67" gives the digits
                // 89991234567, and since there are 11 digits starting with 8, the result is
                // 79991234567. A ten-digit 9991234567 also becomes 79991234567.
                user = _sailPlayUserService.GetUserDataByPhone(value.NormalizePhone());
                checkInType = CheckInType.Phone;
            }

            // A phone response that is null or not Success falls through to the card lookup, which
            // then replaces both the user and the check-in type.
            if (!Found(user) && isCard)
            {
                user = _sailPlayUserService.GetUserData(value);
                checkInType = CheckInType.Card;
            }

            // When neither lookup succeeded, nothing is written to the order.
            if (!Found(user))
            {
                WarningText = "Гость не найден в SailPlay.";
                return;
            }

            // The old warning is cleared before writing. The user is added with the check-in type
            // of whichever lookup succeeded, and loyalty opens on the order read again by id after
            // the add.
            WarningText = null;
            _orderUserService.AddUser(_order, user, checkInType, _operationService, true);
            _viewService.NavigateToLoyalty(HostScreen, _viewManager, _operationService,
                _operationService.GetOrderById(_order.Id));
        }
        catch (Exception e)
        {
            // This logs the untrimmed Value, sets the warning, and then hands the exception to
            // onError.
            _logger?.Error(e, "Не удалось добавить гостя {Value} в заказ №{Number}", Value, _order.Number);
            WarningText = "Не удалось добавить гостя в заказ.";
            _onError?.Invoke(e);
        }
    }

    /// <summary>
    /// A response counts as found only when it is not null and its Status is Success; any other
    /// status is treated as no guest.
    /// </summary>
    private static bool Found(UserData user) => user is { Status: ResponceStatus.Success };
}

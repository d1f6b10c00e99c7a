/*
 * Lets the cashier attach a promocode to an order that has no guest. The entered text is trimmed
 * and checked by the promocode service, and it is added only when the status is Ok. The order's
 * promocode list is read when the window opens and again after each successful add; a null list
 * becomes an empty one. Failures inside the add step are caught and reported through MessageText
 * and a notification dialog.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.Sdk.Wpf.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Exceptions;
using Serilog;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM окна анонимного промокода: ввод, проверка в SailPlay и добавление в заказ
/// </summary>
public class AnonymousPromocodeViewModel : ReactiveObject, IRoutableViewModel
{
    private readonly IOperationService _operationService;
    private readonly IOrder _order;
    private readonly IOrderPromocodeService _promocodeService;
    private readonly IDialogService _dialogService;
    private readonly ILogger _logger;

    public AnonymousPromocodeViewModel(
        IScreen screen,
        IOperationService operationService,
        IOrder order,
        IOrderPromocodeService promocodeService,
        IDialogService dialogService,
        ILogger logger)
    {
        HostScreen = screen;
        _operationService = operationService;
        _order = order;
        _promocodeService = promocodeService;
        _dialogService = dialogService;
        _logger = logger;

        // The command is enabled only while Promocode has non-whitespace text, which is what lets
        // AddPromocode trim it without a null check.
        AddPromocodeCommand = ReactiveCommand.Create(AddPromocode,
            this.WhenAnyValue(x => x.Promocode, v => !string.IsNullOrWhiteSpace(v)));
        BackCommand = ReactiveCommand.Create(() => HostScreen.Back());

        Promocodes = _promocodeService.GetPromocodes(_operationService.GetOrderById(order.Id)) ?? new List<string>();
    }

    public string UrlPathSegment => "AnonymousPromocode";

    public IScreen HostScreen { get; }

    /// <summary>Введённый промокод</summary>
    [Reactive]
    public string Promocode { get; set; }

    /// <summary>Промокоды заказа</summary>
    [Reactive]
    public List<string> Promocodes { get; set; }

    /// <summary>Сообщение кассиру</summary>
    [Reactive]
    public string MessageText { get; set; }

    /// <summary>Проверить промокод и добавить его в заказ</summary>
    public ReactiveCommand<Unit, Unit> AddPromocodeCommand { get; }

    /// <summary>Назад</summary>
    public ReactiveCommand<Unit, Unit> BackCommand { get; }

    private void AddPromocode()
    {
        var promocode = Promocode.Trim();
        try
        {
            var status = _promocodeService.CheckPromocode(promocode);
            // Any status other than Ok stops here and leaves the order unchanged. NotFound gets
            // its own text, and every other status gets the generic "not available" text.
            if (status != PromocodeStatus.Ok)
            {
                Warn(status == PromocodeStatus.NotFound ? "Промокод не был найден." : "Промокод не доступен.");
                return;
            }

            // The order is read again by id just before the write. The list is read again after
            // the write, so it shows the codes as now stored on the order.
            var order = _operationService.GetOrderById(_order.Id);
            _promocodeService.AddPromocode(order, promocode);
            Promocodes = _promocodeService.GetPromocodes(_operationService.GetOrderById(_order.Id)) ?? new List<string>();
            // Clearing the input disables the command until a new code is typed. The message uses
            // the trimmed code that was added.
            Promocode = null;
            MessageText = $"Промокод {promocode} добавлен.";
        }
        catch (EntityAlreadyInUseException)
        {
            // A busy order is reported without logging, and the promocode is not added.
            Warn("Заказ сейчас изменяется, промокод не был добавлен.");
        }
        catch (Exception e)
        {
            // Any other failure is logged with the trimmed code and the order number, then shown
            // with a generic message.
            _logger?.Error(e, "Не удалось добавить промокод {Promocode} в заказ №{Number}", promocode, _order.Number);
            Warn("Промокод не был добавлен.");
        }
    }

    /// <summary>
    /// Sets the window text and shows the same text in a notification with an OK button.
    /// </summary>
    private void Warn(string message)
    {
        MessageText = message;
        _dialogService.ShowNotification("Ошибка добавления промокода", message, "ОК");
    }
}

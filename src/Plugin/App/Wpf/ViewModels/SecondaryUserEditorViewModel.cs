/*
 * Lets the user edit a guest's first, middle and last name, birth date and sex for an order, and
 * writes them to SailPlay. The constructor fills the fields from IOrderUserService.GetUserData.
 * The two commands either save and go back, or only go back, through ScreenExtensions.Back. Save
 * checks the birth date first and stops with a warning, before any SailPlay call, when the date
 * does not parse. It then updates the guest by phone when the order has one, and by card
 * otherwise. Only a Success status shows a notification and leaves the screen; a failed status or
 * an exception keeps the screen open so the user can try again.
 */
using System;
using System.Globalization;
using System.Reactive;
using Clients.SailPlay.Enums;
using Plugin.App.Interfaces;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM анкеты гостя: имя, отчество, фамилия, дата рождения и пол в SailPlay
/// </summary>
public class SecondaryUserEditorViewModel : ReactiveObject, IRoutableViewModel
{
    /// <summary>
    /// TryParseExact accepts the input if it matches any of these formats. "dd" and "MM" need two
    /// digits, while "d.M.yyyy" also takes one, so "5.3.1990" parses only through the third format.
    /// </summary>
    private static readonly string[] DateFormats = { "yyyy-MM-dd", "dd.MM.yyyy", "d.M.yyyy" };
    private readonly IOperationService _operationService;
    private readonly IOrder _order;
    private readonly IOrderUserService _orderUserService;
    private readonly ISailPlayUserService _sailPlayUserService;
    private readonly ILogger _logger;

    public SecondaryUserEditorViewModel(
        IScreen screen,
        IOperationService operationService,
        IOrder order,
        IOrderUserService orderUserService,
        ISailPlayUserService sailPlayUserService,
        ILogger logger)
    {
        HostScreen = screen;
        _operationService = operationService;
        _order = order;
        _orderUserService = orderUserService;
        _sailPlayUserService = sailPlayUserService;
        _logger = logger;

        var user = orderUserService.GetUserData(order, true);
        FirstName = user?.FirstName;
        MiddleName = user?.MiddleName;
        LastName = user?.LastName;
        BirthDate = user?.BirthDate;
        // A missing user, or a Sex that is neither Male nor Female (null included), leaves IsMale
        // null, which the view treats as not set.
        IsMale = user?.Sex switch { Gender.Male => true, Gender.Female => false, _ => null };

        SaveCommand = ReactiveCommand.Create(Save);
        // Cancels without calling SailPlay, so nothing typed on this screen is kept.
        NotSaveCommand = ReactiveCommand.Create(() => HostScreen.Back());
    }

    public string UrlPathSegment => "SecondaryUserEditor";

    public IScreen HostScreen { get; }

    /// <summary>Имя</summary>
    [Reactive]
    public string FirstName { get; set; }

    /// <summary>Отчество</summary>
    [Reactive]
    public string MiddleName { get; set; }

    /// <summary>Фамилия</summary>
    [Reactive]
    public string LastName { get; set; }

    /// <summary>Дата рождения (гггг-мм-дд или дд.мм.гггг)</summary>
    [Reactive]
    public string BirthDate { get; set; }

    /// <summary>Пол: true — мужской, false — женский, null — не указан</summary>
    [Reactive]
    public bool? IsMale { get; set; }

    /// <summary>Сохранить данные гостя в SailPlay и вернуться</summary>
    public ReactiveCommand<Unit, Unit> SaveCommand { get; }

    /// <summary>Вернуться без сохранения</summary>
    public ReactiveCommand<Unit, Unit> NotSaveCommand { get; }

    private void Save()
    {
        // Stays null for a blank field, so SailPlay gets a null date rather than an empty string.
        string birthDate = null;
        if (!string.IsNullOrWhiteSpace(BirthDate))
        {
            if (!DateTime.TryParseExact(BirthDate.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
            {
                _operationService.AddWarningMessage("Неверная дата рождения: укажите дд.мм.гггг.");
                return;
            }

            // Whichever format matched, the date is sent as yyyy-MM-dd, so "05.03.1990" becomes
            // "1990-03-05".
            birthDate = date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        // Reverses the constructor's mapping, so an unset toggle sends a null gender.
        Gender? gender = IsMale switch { true => Gender.Male, false => Gender.Female, _ => null };
        try
        {
            // The phone wins: the order's card is used only when the phone is null, empty or
            // whitespace.
            var phone = _orderUserService.GetUserPhone(_order);
            var result = !string.IsNullOrWhiteSpace(phone)
                ? _sailPlayUserService.UpdateUserDataByPhone(phone, birthDate, Blank(LastName), Blank(FirstName), Blank(MiddleName), gender)
                : _sailPlayUserService.UpdateUserData(_orderUserService.GetUserCard(_order), birthDate, Blank(LastName), Blank(FirstName), Blank(MiddleName), gender);
            // A null result counts as a failure in the same way as a Warning or Error status.
            if (result is not { Status: ResponceStatus.Success })
            {
                _operationService.AddWarningMessage("Не удалось сохранить данные гостя в SailPlay.");
                return;
            }

            _operationService.AddNotificationMessage("Данные гостя сохранены.");
            // The screen is left only after a confirmed success.
            HostScreen.Back();
        }
        catch (Exception e)
        {
            // The null-conditional call tolerates a missing logger. The order number goes only to
            // the log, while the user sees a generic message.
            _logger?.Error(e, "Не удалось сохранить данные гостя заказа №{Number}", _order.Number);
            _operationService.AddErrorMessage("Не удалось сохранить данные гостя в SailPlay.");
        }
    }

    /// <summary>
    /// Turns empty or whitespace input into null and trims everything else, so "  a " gives "a".
    /// </summary>
    private static string Blank(string value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();
}

/*
 * Shows the guest attached to an order: name, phone, card, confirmed points, points pending for
 * spending, and gifts turned into add-to-order items. Load reads the order again and refreshes all
 * of these. It runs at construction and again each later time the router reports this view model
 * as current, for example on return from the profile editor. SpendPoints validates the typed
 * amount against the loaded points and then asks the loyalty service to record it for the order.
 * Spending is possible only when the isBonusesUse flag is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Plugin.App.Interfaces;
using Plugin.App.Models.SailPlay;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Resto.Front.Api.UI;
using Serilog;

namespace Plugin.App.Wpf.ViewModels;

/// <summary>
/// VM окна лояльности гостя: данные гостя, баллы к списанию, подарки
/// </summary>
public class LoyaltyViewModel : ReactiveObject, IRoutableViewModel
{
    private readonly IOperationService _operationService;
    private readonly IViewService _viewService;
    private readonly IOrderUserService _orderUserService;
    private readonly ISailPlayUserService _sailPlayUserService;
    private readonly ILoyaltySailPlayService _loyaltyService;
    private readonly ICredentials _credentials;
    private readonly ILogger _logger;
    /// <summary>
    /// This field is not readonly because Load replaces it with a fresh copy on every run;
    /// SpendPoints and the gift items use the copy from the last load.
    /// </summary>
    private IOrder _order;

    public LoyaltyViewModel(
        IScreen screen,
        IViewManager viewManager,
        IOperationService operationService,
        IOrder order,
        IViewService viewService,
        IOrderUserService orderUserService,
        ISailPlayUserService sailPlayUserService,
        ILoyaltySailPlayService loyaltyService,
        ICredentials credentials,
        bool isBonusesUse,
        ILogger logger)
    {
        HostScreen = screen;
        _operationService = operationService;
        _order = order;
        _viewService = viewService;
        _orderUserService = orderUserService;
        _sailPlayUserService = sailPlayUserService;
        _loyaltyService = loyaltyService;
        _credentials = credentials;
        _logger = logger;
        IsBonusesUse = isBonusesUse;

        // The flag is captured at construction, so with spending disabled the command never
        // becomes enabled, whatever is typed.
        SpendPointsCommand = ReactiveCommand.Create(SpendPoints,
            this.WhenAnyValue(x => x.PointsInput, v => isBonusesUse && !string.IsNullOrWhiteSpace(v)));
        ProfileCommand = ReactiveCommand.Create(() =>
        {
            viewService.NavigateToSecondaryUserEditor(HostScreen, viewManager, _operationService, _order);
        });
        BackCommand = ReactiveCommand.Create(() => HostScreen.Back());

        // The first Load runs here. The subscription below reruns it on every later report of this
        // view model as current, and Skip(1) drops the first such report.
        Load();
        // Возврат из анкеты: данные гостя могли измениться
        screen.Router.CurrentViewModel.Where(x => ReferenceEquals(x, this)).Skip(1).Subscribe(_ => Load());
    }

    public string UrlPathSegment => "Loyalty";

    public IScreen HostScreen { get; }

    /// <summary>Имя гостя</summary>
    [Reactive]
    public string GuestName { get; set; }

    /// <summary>Телефон гостя</summary>
    [Reactive]
    public string Phone { get; set; }

    /// <summary>Карта гостя</summary>
    [Reactive]
    public string Card { get; set; }

    /// <summary>Баллы гостя</summary>
    [Reactive]
    public decimal Points { get; set; }

    /// <summary>Баллы к списанию в заказе</summary>
    [Reactive]
    public decimal ProvisionalPoints { get; set; }

    /// <summary>Введённые баллы к списанию</summary>
    [Reactive]
    public string PointsInput { get; set; }

    /// <summary>Списание баллов разрешено</summary>
    public bool IsBonusesUse { get; }

    /// <summary>Сообщение кассиру</summary>
    [Reactive]
    public string MessageText { get; set; }

    /// <summary>Подарки гостя</summary>
    [Reactive]
    public List<AddProductItem> Products { get; set; }

    /// <summary>Списать введённые баллы</summary>
    public ReactiveCommand<Unit, Unit> SpendPointsCommand { get; }

    /// <summary>"Анкета": редактор данных гостя</summary>
    public ReactiveCommand<Unit, Unit> ProfileCommand { get; }

    /// <summary>Назад</summary>
    public ReactiveCommand<Unit, Unit> BackCommand { get; }

    private void Load()
    {
        try
        {
            _order = _operationService.GetOrderById(_order.Id);
            var user = _orderUserService.GetUserData(_order, true);
            Phone = _orderUserService.GetUserPhone(_order);
            Card = _orderUserService.GetUserCard(_order);
            // Name parts are joined in last, first, middle order, and blank parts are skipped:
            // with only the last and middle names set, the result is those two parts separated by
            // one space. A null user shows the not-found text.
            GuestName = user == null
                ? "Гость не найден"
                : string.Join(" ", new[] { user.LastName, user.FirstName, user.MiddleName }.Where(s => !string.IsNullOrWhiteSpace(s)));
            // Only confirmed points count, and the value is 0 when the user or its points are
            // missing. SpendPoints checks input against this value.
            Points = user?.Points?.Confirmed ?? 0;
            ProvisionalPoints = _loyaltyService.GetProvisionalPoints(_order);

            // Gifts are fetched by phone when a phone is attached, otherwise by card. With
            // neither, or with a null reply, the list is empty.
            var gifts = !string.IsNullOrWhiteSpace(Phone) ? _sailPlayUserService.GetBonusProductsByPhone(Phone)
                : !string.IsNullOrWhiteSpace(Card) ? _sailPlayUserService.GetBonusProducts(Card)
                : null;
            // Each gift becomes an item that carries the current order, the services, the screen
            // and the credentials; ModifierItems keeps its empty default.
            Products = (gifts ?? new List<AttributeDishItem>()).Select(x => new AddProductItem
            {
                Id = x.ProductId,
                Name = x.Name,
                Price = x.Price,
                Order = _order,
                OperationService = _operationService,
                ViewService = _viewService,
                Screen = HostScreen,
                Credentials = _credentials
            }).ToList();
        }
        catch (Exception e)
        {
            // Fields set before the failure keep their new values, and fields after it keep their
            // old ones; only the message reports the problem.
            _logger?.Error(e, "Не удалось загрузить данные гостя заказа №{Number}", _order.Number);
            MessageText = "Не удалось загрузить данные гостя.";
        }
    }

    private void SpendPoints()
    {
        // Commas become dots and parsing uses the invariant culture, so "12,5" and "12.5" both
        // give 12.5. Negative amounts are refused, and zero is accepted.
        var text = PointsInput.Trim().Replace(',', '.');
        if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var points) || points < 0)
        {
            MessageText = "Введите количество баллов.";
            return;
        }

        // The input is compared only with Points as loaded. With 100 points, 150 is refused and
        // 100 passes.
        if (points > Points)
        {
            MessageText = $"Недостаточно баллов: доступно {Points:0.##}.";
            return;
        }

        // The pending total shown is read back from the loyalty service, not added up here.
        _loyaltyService.AddProvisionalPoints(points, _order);
        ProvisionalPoints = _loyaltyService.GetProvisionalPoints(_order);
        PointsInput = null;
        MessageText = $"К списанию: {ProvisionalPoints:0.##} баллов.";
    }
}

/*
 * Covers the GuestScreenLoyalty external operations that the plugin exposes to the host under
 * ModuleId. GetLoyaltyData and GetClientTags are called through Host.CallExternalOperation with a
 * JSON-serialized id, and the JSON reply is parsed. UpdateContext pushes are caught by registering
 * a handler on the host side. OrderWithGuest builds the shared scene: fake SailPlay data and
 * products go in before Start, then an order with two pizzas is created and the guest found by
 * phone is attached. The last test publishes a failed Yandex quick payment on the static
 * RxYandexPayEvents stream and expects the plugin to tag the order's guest in SailPlay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Models;
using Newtonsoft.Json;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.App.Models.GuestScreen;
using Resto.Front.Api.Data.Payments;
using YandexPay.Sdk.Events;
using YandexPay.Sdk.Models.Events;
using Xunit;

namespace Plugin.Tests;

public class GuestScreenTests
{
    /// <summary>
    /// Every call or registration of a GuestScreenLoyalty operation in this class passes this id.
    /// </summary>
    private const int ModuleId = 21016318;

    /// <summary>
    /// Returns a started Terminal that is not yet disposed, so each caller takes ownership with
    /// `using var _ = terminal`.
    /// </summary>
    private static (Terminal Terminal, Guid OrderId, UserData Guest) OrderWithGuest()
    {
        var terminal = new Terminal();
        // Phone matches the lookup further down. The 300 confirmed points and the "VIP" tag are
        // the values the tests later expect back.
        var guest = new UserData { Id = 1, OriginUserId = "1234567890", Phone = "79991112233", Points = { Confirmed = 300 }, Tags = { "VIP" } };
        terminal.SailPlay.Users.Add(guest);
        // Applies to every guest and is marked for display. The tests expect its name among the
        // applied promotions, and expect its Image and Subtitle as the promotion's ImageUrl and
        // Name.
        terminal.SailPlay.MarketingActions.Add(new MarketingAction { Name = "Скидка дня", Attributes = { ["all_guests"] = "1", ["Show"] = "1", ["Image"] = "day.png", ["Subtitle"] = "Каждый день" } });
        // The cart is 2 × 450 = 900, under MinCartTotal 5000. The tests expect this action's
        // reward SKU D-1 ("Тирамису", 250) as the single recommendation.
        terminal.SailPlay.MarketingActions.Add(new MarketingAction { Name = "Десерт", MinCartTotal = 5000, Rewards = { new Reward { Skus = { "D-1" } } } });
        var pizza = terminal.Host.AddProduct("P-1", "Маргарита", 450m);
        terminal.Host.AddProduct("D-1", "Тирамису", 250m);
        terminal.Start();
        var order = terminal.Host.CreateOrder();
        terminal.Host.AddOrderProductItem(Guid.NewGuid(), 2, pizza, order, order.Guests.First(), null, terminal.Host.Credentials);
        var user = terminal.Resolve<ISailPlayUserService>().GetUserDataByPhone("79991112233");
        // Attaching the guest with CheckInType.Phone is what links the order's CustomerIds to the
        // SailPlay user.
        terminal.Resolve<IOrderUserService>().AddUser(terminal.Host.GetOrderById(order.Id), user, CheckInType.Phone, terminal.Host, true);
        return (terminal, order.Id, guest);
    }

    /// <summary>
    /// The order id goes out as a JSON string, and the reply is parsed as LoyaltyData.
    /// </summary>
    private static LoyaltyData LoyaltyData(Terminal terminal, Guid orderId) => JsonConvert.DeserializeObject<LoyaltyData>(
        terminal.Host.CallExternalOperation(ModuleId, "GuestScreenLoyalty", "GetLoyaltyData", JsonConvert.SerializeObject(orderId)));

    [Fact]
    public void LoyaltyDataOfOrderComesFromSailPlayCalc()
    {
        var (terminal, orderId, _) = OrderWithGuest();
        using var _ = terminal;

        var data = LoyaltyData(terminal, orderId);

        // Total and available points both equal the guest's 300 confirmed points. The 45 points
        // earned on the 900 order come from the fake SailPlay calculation.
        Assert.Equal((300, 45, 300m), (data.ClientPointsTotal, data.OrderPointsEarned, data.ClientPointsAvailable));
        Assert.Equal(new[] { "Скидка дня" }, data.PromotionsAppliedNames);
        Assert.Equal(("day.png", "Каждый день"), (data.Promotions.Single().ImageUrl, data.Promotions.Single().Name));
        Assert.Equal(("Тирамису", 250m), (data.Recomendations.Single().Name, data.Recomendations.Single().Price));
    }

    [Fact]
    public void PaymentScreenBonusIsUsedAndOrderChangePushesContext()
    {
        var (terminal, orderId, _) = OrderWithGuest();
        using var _ = terminal;
        var bonus = terminal.Host.AddPaymentType(PaymentTypeKind.Bonus);
        var pushed = new List<LoyaltyData>();
        // Captures every context the plugin pushes to the guest screen. "null" is a valid JSON
        // reply.
        terminal.Host.RegisterExternalOperation(ModuleId, "GuestScreenLoyalty", "UpdateContext", json =>
        {
            pushed.Add(JsonConvert.DeserializeObject<LoyaltyData>(json));
            return "null";
        });
        LoyaltyData(terminal, orderId);

        terminal.Host.RaiseScreenChanged("OrderPayScreen");
        // While on OrderPayScreen, the 120 entered for the Bonus payment type is expected to show
        // up as ExternalLoyaltyBonusSpent.
        terminal.Host.RaisePaymentScreenUpdated((bonus, 120m));
        Assert.Equal(120m, LoyaltyData(terminal, orderId).ExternalLoyaltyBonusSpent);

        // Moving the order to Bill must trigger an UpdateContext push that still carries the
        // guest's 300 points.
        terminal.Host.SetOrderStatus(terminal.Host.GetOrderById(orderId), Resto.Front.Api.Data.Orders.OrderStatus.Bill);
        Assert.Equal(300, pushed.Last().ClientPointsTotal);
    }

    [Fact]
    public void ClientTagsComeFromSailPlayByPhone()
    {
        var (terminal, orderId, _) = OrderWithGuest();
        using var _ = terminal;
        var clientId = terminal.Host.GetOrderById(orderId).CustomerIds.Single();
        // A client with no phone cannot be matched in SailPlay, so the tags come back as the empty
        // JSON array.
        var stranger = terminal.Host.AddClient("Без контактов", null, null);

        Assert.Equal("[\"VIP\"]", terminal.Host.CallExternalOperation(ModuleId, "GuestScreenLoyalty", "GetClientTags", JsonConvert.SerializeObject(clientId)));
        Assert.Equal("[]", terminal.Host.CallExternalOperation(ModuleId, "GuestScreenLoyalty", "GetClientTags", JsonConvert.SerializeObject(stranger.Id)));
    }

    [Fact]
    public void FailedQuickPaymentTagsOrderGuest()
    {
        var (terminal, orderId, guest) = OrderWithGuest();
        using var _ = terminal;

        // The subject is static, so it is shared across tests. Handling is asynchronous, which is
        // why the tag is polled.
        RxYandexPayEvents.PublishQuickPayFailedPayment(new YandexQuickPayFailedPaymentEvent { OrderId = orderId, FailedReasonCode = "42" });

        // The tag is the prefix "YA.PAY.ERROR." followed by FailedReasonCode, so "42" gives
        // "YA.PAY.ERROR.42".
        Assert.True(Eventually.True(() => terminal.SailPlay.Users.Single().Tags.Contains("YA.PAY.ERROR.42")));
    }
}

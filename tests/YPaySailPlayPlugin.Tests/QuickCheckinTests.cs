/*
 * Tests quick check-in by barcode. Each test seeds the fake SailPlay server, starts the plugin
 * with a mocked IViewService, scans through the host, and checks the order, the host messages and
 * the recorded view calls. ScanBarcode returns whether the plugin claimed the code. JSON codes may
 * carry an "s_p:" prefix, and codes with a configured Toppen prefix are resolved through
 * PayloadClient.Store.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Clients.Payload.Client;
using Clients.SailPlay.Models;
using Moq;
using Newtonsoft.Json.Linq;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Interfaces;
using ReactiveUI;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using Xunit;

namespace Plugin.Tests;

public class QuickCheckinTests
{
    /// <summary>
    /// Its phone, the "SP1" purchase and the "PROMO" code all match data seeded by Started, so one
    /// scan covers the whole happy path.
    /// </summary>
    private const string Qr = "s_p:{\"guest_info\":{\"phone_number\":\"+7 999 111-22-33\",\"yandex_payment_token\":\"ya-tok\"},\"order\":\"SP1\",\"promocode\":\"PROMO\"}";

    /// <summary>
    /// Seeds one guest, product "P-1", purchase "SP1" holding two units of it, and an available
    /// promocode before Start. Callers dispose both the terminal and the returned scope.
    /// </summary>
    private static Terminal Started(out Mock<IViewService> views, out Autofac.ILifetimeScope scope, string config = null)
    {
        var terminal = new Terminal(config);
        terminal.SailPlay.Users.Add(new UserData { Id = 1, OriginUserId = "1234567890", Phone = "79991112233", FirstName = "Анна" });
        terminal.Host.AddProduct("P-1", "Маргарита", 450m);
        terminal.SailPlay.Purchases["SP1"] = new List<PurchaseCartPosition> { new() { Num = 1, Product = new PurchaseProduct { Sku = "P-1" }, Quantity = 2 } };
        terminal.SailPlay.Promocodes.Add(new Promocode { Code = "PROMO", IsAvailable = true });
        terminal.Start();
        views = new Mock<IViewService>();
        scope = terminal.WithViews(views.Object);
        return terminal;
    }

    [Fact]
    public void ScanPutsGuestOnOrderCopiesPurchaseAddsPromocodeAndOpensLoyalty()
    {
        using var terminal = Started(out var views, out var scope);
        using var _ = scope;
        var order = terminal.Host.CreateOrder();

        Assert.True(terminal.Host.ScanBarcode(order, Qr));

        order = terminal.Host.GetOrderById(order.Id);
        var client = terminal.Host.TryGetClientById(order.CustomerIds.Single());
        // Only the digits are compared, since the stored phone may keep its formatting.
        Assert.Equal("79991112233", new string(client.Phones.Single().Value.Where(char.IsDigit).ToArray()));
        Assert.Equal(("P-1", 2m), (order.Items.Single().Product.Number, order.Items.Single().Amount));
        // Promocodes are read through the scope that holds the re-registered services, and the
        // payment token lands in order external data under "ypay.token".
        Assert.Equal(new[] { "PROMO" }, scope.Resolve<IOrderPromocodeService>().GetPromocodes(order));
        Assert.Equal("ya-tok", terminal.Resolve<IExternalDataService>().GetOrderExternalData("ypay.token", order));
        // The loyalty view must open for this same order with OpenKind.WithoutActionChoice, so the
        // action choice step is skipped.
        views.Verify(v => v.ShowOrNavigateToLoyalty(null, It.Is<IOrder>(o => o.Id == order.Id), terminal.Host, terminal.Host,
            It.Is<WindowOptions>(w => w.OpenKind == App.Enums.OpenKind.WithoutActionChoice)));
    }

    [Fact]
    public void BadQrUnknownGuestAndDisabledPluginAreRefused()
    {
        using var terminal = Started(out var views, out var scope);
        using var _ = scope;
        var order = terminal.Host.CreateOrder();
        // A session with the token is started first, so the next checks show that a rejected scan
        // leaves the token in place.
        terminal.Resolve<YandexPay.Sdk.Interfaces.IYPayService>().StartSession(order, "ya-tok", terminal.Host, true);

        Assert.False(terminal.Host.ScanBarcode(order, "s_p:{не json"));
        Assert.Single(terminal.Host.Messages, ("Warning", "Отсканирован некорректный qr-код"));
        Assert.Equal("ya-tok", terminal.Resolve<IExternalDataService>().GetOrderExternalData("ypay.token", terminal.Host.GetOrderById(order.Id)));

        // A guest code unknown to the fake server gives an error message and adds no customer.
        Assert.False(terminal.Host.ScanBarcode(order, "s_p:{\"guest_info\":{\"code_number\":\"000\"}}"));
        Assert.Contains(("Error", "Не удалось получить информацию о госте."), terminal.Host.Messages);
        Assert.Empty(terminal.Host.GetOrderById(order.Id).CustomerIds);

        // A plain numeric barcode is not claimed, and no view is opened anywhere in this test.
        Assert.False(terminal.Host.ScanBarcode(order, "4601234567890"));
        views.VerifyNoOtherCalls();
    }

    [Fact]
    public void PromocodeOnlyQrOpensAnonymousPromocodeAndMissingOneIsReported()
    {
        using var terminal = Started(out var views, out var scope);
        using var _ = scope;
        var order = terminal.Host.CreateOrder();

        Assert.False(terminal.Host.ScanBarcode(order, "s_p:{\"promocode\":\"NOPE\"}"));
        Assert.Contains(("Ошибка добавления промокода", "Промокод не был найден."), terminal.Host.Popups);

        // A bare JSON object without the prefix is accepted too, and promocode-only input opens
        // the anonymous promocode view exactly once.
        Assert.True(terminal.Host.ScanBarcode(order, "{\"promocode\":\"PROMO\"}"));
        views.Verify(v => v.ShowOrNavigateToAnonymousPromocode(null, It.IsAny<IOrder>(), terminal.Host, terminal.Host, It.IsAny<WindowOptions>()), Times.Once);
    }

    [Fact]
    public void DisabledPluginLeavesScanUnhandled()
    {
        using var terminal = Started(out var views, out var scope, "{\"PluginDisabled\":true}");
        using var _ = scope;
        var order = terminal.Host.CreateOrder();

        Assert.False(terminal.Host.ScanBarcode(order, Qr));
        Assert.Empty(terminal.Host.GetOrderById(order.Id).Items);
    }

    [Fact]
    public void ToppenCodeRunsQuickCheckinFromItsPayload()
    {
        using var terminal = Started(out var views, out var scope, "{\"ToppenConfig\":{\"CodePrefix\":\"TP\"}}");
        using var _ = scope;
        var order = terminal.Host.CreateOrder();
        PayloadClient.Store["TP-1"] = JObject.Parse("{\"guest_info\":{\"code_number\":\"1234567890\"}}");

        // "TP-2" has no stored payload, yet the scan is still claimed; it just attaches no guest.
        Assert.True(terminal.Host.ScanBarcode(order, "TP-2"));
        Assert.Empty(terminal.Host.GetOrderById(order.Id).CustomerIds);

        // The stored code_number matches the seeded guest's OriginUserId and becomes the client's
        // card number.
        Assert.True(terminal.Host.ScanBarcode(order, "TP-1"));
        var client = terminal.Host.TryGetClientById(terminal.Host.GetOrderById(order.Id).CustomerIds.Single());
        Assert.Equal("1234567890", client.CardNumber);
    }
}

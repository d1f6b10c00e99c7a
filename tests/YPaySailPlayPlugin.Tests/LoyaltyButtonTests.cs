/*
 * Checks what the "Лояльность" order edit button opens, through PluginButtonHandler with
 * IViewService replaced by a Moq mock in a child lifetime scope of PluginContext.Container. A
 * delivery order makes no view call at all. An order without a client opens the action choice
 * dialog even though SkipActionChoice is set. Once a client is attached and the order re-read, the
 * loyalty dialog opens directly with OpenKind.WithoutActionChoice.
 */
using Autofac;
using Moq;
using Plugin.App.EventsHandlers;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.Sdk.Wpf;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;
using Xunit;

namespace Plugin.Tests;

public class LoyaltyButtonTests
{
    [Fact]
    public void LoyaltyButtonOpensActionChoiceOrLoyaltyAndIgnoresDelivery()
    {
        using var terminal = new Terminal("{\"SkipActionChoice\":true}").Start();
        var views = new Mock<IViewService>();
        // The handler resolves views from this scope, so the mock replaces the real view service.
        // The `using` order disposes the handler before the scope.
        using var scope = PluginContext.Container.BeginLifetimeScope(b => b.RegisterInstance(views.Object).As<IViewService>());
        using var handler = new PluginButtonHandler(scope);
        var order = terminal.Host.CreateOrder();

        terminal.Host.PressOrderEditButton("Лояльность", terminal.Host.CreateDeliveryOrder());
        // Any view call for a delivery order would fail this line.
        views.VerifyNoOtherCalls();

        terminal.Host.PressOrderEditButton("Лояльность", order);
        // No client yet, so SkipActionChoice is expected to have no effect here.
        views.Verify(v => v.ShowActionChoiceDialog(terminal.Host, terminal.Host, order));

        var client = terminal.Host.AddClient("Анна", "79991112233", null);
        var session = terminal.Host.CreateEditSession();
        session.AddClientToOrder(client, order);
        terminal.Host.SubmitChanges(session, terminal.Host.Credentials);
        // Re-reading the order after SubmitChanges gives the object that the host now passes to
        // the handler, which is the argument Verify compares against.
        order = terminal.Host.GetOrderById(order.Id);
        terminal.Host.PressOrderEditButton("Лояльность", order);
        views.Verify(v => v.ShowLoyaltyDialog(terminal.Host, terminal.Host, order,
            It.Is<WindowOptions>(w => w.OpenKind == App.Enums.OpenKind.WithoutActionChoice)));
    }
}

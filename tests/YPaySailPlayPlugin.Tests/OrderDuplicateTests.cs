/*
 * Covers DuplicateSailPlayOrder, which copies a stored SailPlay purchase cart into an iiko order.
 * Positions link to a parent by ParentPositionNum: a modifier attaches to its parent product, and
 * halves of templated products that share a parent number are combined into one compound item.
 * Positions that cannot be added are listed in one popup. Host.Answers feeds the cashier's yes/no
 * answer about deleting existing items: true replaces them, false appends. An order already at
 * Bill is refused with a warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Models;
using Plugin.App.Interfaces;
using Resto.Front.Api.Data.Orders;
using Xunit;

namespace Plugin.Tests;

public class OrderDuplicateTests
{
    /// <summary>
    /// IsModifier is the string "1" or "0", and ParentPositionNum is a string number that can point
    /// to a position absent from the cart.
    /// </summary>
    private static PurchaseCartPosition Position(int num, string sku, decimal quantity, string parent = null, bool modifier = false) =>
        new() { Num = num, Product = new PurchaseProduct { Sku = sku }, Quantity = quantity, ParentPositionNum = parent, IsModifier = modifier ? "1" : "0" };

    [Fact]
    public void PurchaseCopiesProductsModifiersAndCompoundItemAndListsFailures()
    {
        using var terminal = new Terminal();
        var host = terminal.Host;
        var burger = host.AddProduct("B-1", "Бургер", 300m);
        var cheese = host.AddProduct("M-1", "Сыр", 30m);
        host.AddGroupModifier(burger, host.AddProductGroup("Добавки"), 0, 3, (cheese, 0, 3, 0));
        host.AddProduct("S-1", "Соус", 40m);
        var half1 = host.AddProduct("H-1", "Пицца Маргарита", 400m);
        var half2 = host.AddProduct("H-2", "Пицца Пепперони", 450m);
        // Both halves get a template, which is what lets positions 4 and 5 become one compound
        // item.
        host.SetTemplate(half1);
        host.SetTemplate(half2);
        host.SetStopList(host.AddProduct("X-1", "Квас", 90m));
        terminal.SailPlay.Purchases["SP7"] = new List<PurchaseCartPosition>
        {
            Position(1, "B-1", 2), Position(2, "M-1", 2, "1", modifier: true), Position(3, "S-1", 1, modifier: true),
            Position(4, "H-1", 1, "9"), Position(5, "H-2", 1, "9"), Position(6, "NO-SKU", 1), Position(7, "X-1", 1)
        };
        terminal.Start();
        var order = host.CreateOrder();

        terminal.Resolve<ISailPlayOrderDuplicateService>().DuplicateSailPlayOrder(order, "SP7");

        order = host.GetOrderById(order.Id);
        var burgerItem = order.Items.OfType<IOrderProductItem>().Single(i => i.Product.Number == "B-1");
        Assert.Equal((2m, "M-1", 2m), (burgerItem.Amount, burgerItem.Modifiers.Single().Product.Number, burgerItem.Modifiers.Single().Amount));
        Assert.Contains(order.Items, i => i.Product.Number == "S-1");
        var pizza = order.Items.OfType<IOrderCompoundItem>().Single();
        Assert.Equal(("H-1", "H-2"), (pizza.PrimaryComponent.Product.Number, pizza.SecondaryComponent.Product.Number));
        var failed = terminal.Host.Popups.Single(p => p.Title == "Не удалось добавить следующие позиции").Message;
        // An unknown SKU is reported by its cart Num. A stop-listed product is reported as "[sku]
        // name". Lines are joined with "\n".
        Assert.Equal("Id в корзине SailPlay: 6 - не найден в номенклатуре Iiko\n[X-1] Квас - стоп-лист", failed);
    }

    [Fact]
    public void CompoundAmountGoesToNewItemWhenOrderAlreadyHoldsSamePizza()
    {
        using var terminal = new Terminal();
        var host = terminal.Host;
        host.SetTemplate(host.AddProduct("H-1", "Пицца Маргарита", 400m));
        host.SetTemplate(host.AddProduct("H-2", "Пицца Пепперони", 450m));
        terminal.SailPlay.Purchases["SP9"] = new List<PurchaseCartPosition> { Position(1, "H-1", 2, "9"), Position(2, "H-2", 2, "9") };
        terminal.Start();
        var service = terminal.Resolve<ISailPlayOrderDuplicateService>();
        var order = host.CreateOrder();

        service.DuplicateSailPlayOrder(order, "SP9");
        // Answers "keep existing items" to the second call's question.
        host.Answers.Enqueue(false);
        service.DuplicateSailPlayOrder(host.GetOrderById(order.Id), "SP9");

        // The second copy becomes a new compound item with amount 2 instead of raising the first
        // to 4, so the amounts read 2 and 2.
        Assert.Equal(new[] { 2m, 2m }, host.GetOrderById(order.Id).Items.Select(i => i.Amount));
    }

    [Fact]
    public void ExistingItemsAreDeletedWhenCashierAgreesAndBillIsRefused()
    {
        using var terminal = new Terminal();
        var tea = terminal.Host.AddProduct("T-1", "Чай", 100m);
        terminal.Host.AddProduct("B-1", "Бургер", 300m);
        terminal.SailPlay.Purchases["SP8"] = new List<PurchaseCartPosition> { Position(1, "B-1", 1) };
        terminal.Start();
        var service = terminal.Resolve<ISailPlayOrderDuplicateService>();
        var order = terminal.Host.CreateOrder();
        terminal.Host.AddOrderProductItem(Guid.NewGuid(), 1, tea, order, order.Guests.First(), null, terminal.Host.Credentials);

        // true deletes the existing tea before the burger is added.
        terminal.Host.Answers.Enqueue(true);
        service.DuplicateSailPlayOrder(terminal.Host.GetOrderById(order.Id), "SP8");
        Assert.Equal(new[] { "B-1" }, terminal.Host.GetOrderById(order.Id).Items.Select(i => i.Product.Number));

        // false keeps the existing burger and appends another.
        terminal.Host.Answers.Enqueue(false);
        service.DuplicateSailPlayOrder(terminal.Host.GetOrderById(order.Id), "SP8");
        Assert.Equal(new[] { "B-1", "B-1" }, terminal.Host.GetOrderById(order.Id).Items.Select(i => i.Product.Number));

        var bill = terminal.Host.SetOrderStatus(order, OrderStatus.Bill);
        // The order returned by SetOrderStatus is already at Bill. The copy is refused with a
        // Warning and the order keeps its 2 items.
        service.DuplicateSailPlayOrder(bill, "SP8");
        Assert.Equal(("Warning", "Нельзя продублировать блюдо для заказа в пречеке"), terminal.Host.Messages.Last());
        Assert.Equal(2, terminal.Host.GetOrderById(order.Id).Items.Count);
    }
}

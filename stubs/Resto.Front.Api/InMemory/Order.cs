// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Exceptions;

namespace Resto.Front.Api.InMemory;

internal class Order : IOrder
{
    public Guid Id { get; } = Guid.NewGuid();
    public int Number { get; set; }
    public OrderStatus Status { get; set; }
    public DateTime OpenTime { get; set; }
    public int Revision { get; private set; }
    public List<Guest> Guests { get; private set; } = new();
    public List<CookingItem> Items { get; private set; } = new();
    public List<Guid> CustomerIds { get; private set; } = new();
    public List<PaymentItem> Payments { get; private set; } = new();
    public List<Discount> Discounts { get; private set; } = new();
    public Dictionary<string, string> ExternalData { get; private set; } = new();
    IReadOnlyList<IOrderGuestItem> IOrder.Guests => Guests;
    IReadOnlyList<IOrderItem> IOrder.Items => Items;
    IReadOnlyList<Guid> IOrder.CustomerIds => CustomerIds;
    IReadOnlyList<IPaymentItem> IOrder.Payments => Payments;
    IReadOnlyList<IAppliedDiscountItem> IOrder.Discounts => Discounts;

    public Order Copy()
    {
        var copy = (Order)MemberwiseClone();
        copy.Revision++;
        copy.Guests = new(Guests);
        copy.Items = Items.Select(i => (CookingItem)i.Copy()).ToList();
        copy.CustomerIds = new(CustomerIds);
        copy.Payments = new(Payments);
        copy.Discounts = new(Discounts);
        copy.ExternalData = new(ExternalData);
        return copy;
    }

    public CookingItem Item(Guid id) =>
        Items.FirstOrDefault(i => i.Id == id) ?? throw new EntityNotFoundException($"В заказе №{Number} нет позиции {id}.");

    public OrderEntry Entry(Guid id) =>
        Items.SelectMany(i => new OrderEntry[] { i, (i as CompoundItem)?.Primary, (i as CompoundItem)?.Secondary })
            .FirstOrDefault(e => e?.Id == id) ?? throw new EntityNotFoundException($"В заказе №{Number} нет позиции {id}.");
}

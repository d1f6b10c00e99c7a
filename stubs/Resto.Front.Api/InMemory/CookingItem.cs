// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal abstract class CookingItem : OrderEntry, IOrderCookingItem
{
    public decimal Amount { get; set; }
    public string Comment { get; set; }
    public decimal Price { get; set; }
    public virtual decimal ResultSum => (Price + ModifiersSum) * Amount;
    IReadOnlyList<IOrderModifierItem> IOrderCookingItem.Modifiers => Modifiers;
}

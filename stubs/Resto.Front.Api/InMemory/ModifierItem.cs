// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class ModifierItem : IOrderModifierItem
{
    public IProduct Product { get; set; }
    public int Amount { get; set; }
}

// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class ModifierItem : IOrderModifierItem
{
    public Guid Id { get; set; }
    public IProduct Product { get; set; }
    public int Amount { get; set; }
    public IProductGroup ProductGroup { get; set; }
}

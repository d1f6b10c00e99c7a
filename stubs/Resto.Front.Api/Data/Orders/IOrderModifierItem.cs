// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Orders;

public interface IOrderModifierItem
{
    Guid Id { get; }
    IProduct Product { get; }
    int Amount { get; }

    IProductGroup ProductGroup { get; }
}

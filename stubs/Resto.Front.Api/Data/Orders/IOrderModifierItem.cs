// Стенд: iikoFront Resto.Front.Api V8.
using System;
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Orders;

/// <summary>Модификатор позиции заказа.</summary>
public interface IOrderModifierItem
{
    Guid Id { get; }
    IProduct Product { get; }
    int Amount { get; }

    /// <summary>Группа групповой модификации; null у одиночного модификатора.</summary>
    IProductGroup ProductGroup { get; }
}

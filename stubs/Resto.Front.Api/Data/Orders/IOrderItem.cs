// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

/// <summary>Позиция заказа.</summary>
public interface IOrderItem : IOrderItemStub
{
    IProduct Product { get; }
    decimal Amount { get; }
    string Comment { get; }

    /// <summary>Цена единицы.</summary>
    decimal Price { get; }

    /// <summary>Сумма позиции с модификаторами.</summary>
    decimal ResultSum { get; }
}

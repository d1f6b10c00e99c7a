// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

/// <summary>Статус заказа (по порядку жизни заказа).</summary>
public enum OrderStatus
{
    New,
    Bill,
    Closed,
    Deleted
}

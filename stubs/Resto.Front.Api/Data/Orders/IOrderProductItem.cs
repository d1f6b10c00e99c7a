// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

/// <summary>Позиция-блюдо заказа.</summary>
public interface IOrderProductItem : IOrderCookingItem
{
}

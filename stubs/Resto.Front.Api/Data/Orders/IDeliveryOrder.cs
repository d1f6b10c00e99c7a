// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

/// <summary>Заказ доставки.</summary>
public interface IDeliveryOrder : IOrder
{
}

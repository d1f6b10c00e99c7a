// Стенд: iikoFront Resto.Front.Api V8.
namespace Resto.Front.Api.Data.Orders;

public enum OrderStatus
{
    New,
    Bill,
    Closed
}

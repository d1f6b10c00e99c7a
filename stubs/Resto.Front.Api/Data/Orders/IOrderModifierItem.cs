// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;

namespace Resto.Front.Api.Data.Orders;

public interface IOrderModifierItem
{
    IProduct Product { get; }
    int Amount { get; }
}

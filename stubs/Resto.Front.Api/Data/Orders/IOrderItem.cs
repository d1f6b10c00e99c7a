// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

public interface IOrderItem : IOrderItemStub
{
    IProduct Product { get; }
    decimal Amount { get; }

    decimal ResultSum { get; }
}

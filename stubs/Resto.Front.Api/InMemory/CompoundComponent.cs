// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Data.Orders;

namespace Resto.Front.Api.InMemory;

internal sealed class CompoundComponent : OrderEntry, IOrderCompoundItemComponent
{
}

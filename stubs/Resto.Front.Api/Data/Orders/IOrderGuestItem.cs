// Стенд: iikoFront Resto.Front.Api V8.
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

public interface IOrderGuestItem : IOrderGuestItemStub
{
}

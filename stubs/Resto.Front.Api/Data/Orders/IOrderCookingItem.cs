// Стенд: iikoFront Resto.Front.Api V8.
using System.Collections.Generic;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

public interface IOrderCookingItem : IOrderItem, IOrderCookingItemStub
{
    IReadOnlyList<IOrderModifierItem> Modifiers { get; }
}

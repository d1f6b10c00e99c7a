// Стенд: iikoFront Resto.Front.Api V8.
using System;

namespace Resto.Front.Api.Data.Orders;

public interface IDiscountType
{
    Guid Id { get; }
    string Name { get; }
}

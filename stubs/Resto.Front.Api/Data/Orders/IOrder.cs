// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

public interface IOrder : IOrderStub
{
    int Number { get; }
    OrderStatus Status { get; }
    DateTime OpenTime { get; }

    int Revision { get; }
    IReadOnlyList<IOrderGuestItem> Guests { get; }
    IReadOnlyList<IOrderItem> Items { get; }

    IReadOnlyList<Guid> CustomerIds { get; }
    IReadOnlyList<IPaymentItem> Payments { get; }
    IReadOnlyList<IAppliedDiscountItem> Discounts { get; }
}

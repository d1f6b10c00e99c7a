// Стенд: iikoFront Resto.Front.Api V8.
using System;
using System.Collections.Generic;
using Resto.Front.Api.Data.Payments;
using Resto.Front.Api.Editors.Stubs;

namespace Resto.Front.Api.Data.Orders;

/// <summary>Заказ: снимок состояния на момент чтения.</summary>
public interface IOrder : IOrderStub
{
    int Number { get; }
    OrderStatus Status { get; }
    DateTime OpenTime { get; }

    /// <summary>Ревизия: растёт при каждом изменении заказа.</summary>
    int Revision { get; }
    IReadOnlyList<IOrderGuestItem> Guests { get; }
    IReadOnlyList<IOrderItem> Items { get; }

    /// <summary>Клиенты (гости из базы), добавленные в заказ.</summary>
    IReadOnlyList<Guid> CustomerIds { get; }
    IReadOnlyList<IPaymentItem> Payments { get; }
    IReadOnlyList<IAppliedDiscountItem> Discounts { get; }

    /// <summary>Сумма позиций без скидок.</summary>
    decimal FullSum { get; }

    /// <summary>Сумма к оплате со скидками.</summary>
    decimal ResultSum { get; }
}

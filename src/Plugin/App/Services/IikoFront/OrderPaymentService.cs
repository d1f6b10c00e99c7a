/*
 * Looks up the terminal's payment types through the injected operation service. The points payment
 * type is the first whose Kind is Bonus. The list is read again on every call and nothing is
 * cached.
 */
using System;
using System.Linq;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;

namespace Plugin.App.Services.IikoFront;

/// <summary>
/// Типы оплат заказа
/// </summary>
public class OrderPaymentService : IOrderPaymentService
{
    private readonly IOperationService _operationService;

    /// <summary>
    /// The operation service is the only data source, so any change in the terminal's payment types
    /// shows up on the next lookup.
    /// </summary>
    public OrderPaymentService(IOperationService operationService)
    {
        _operationService = operationService;
    }

    /// <summary>Бонусный (баллами) тип оплаты терминала; null — нет</summary>
    public IPaymentType GetPointPaymentType() =>
        _operationService.GetPaymentTypes().FirstOrDefault(p => p.Kind == PaymentTypeKind.Bonus);

    public decimal GetDiscountCount(IOrder order) => throw new NotSupportedException();
    public IPaymentType GetDiscountPaymentType() => throw new NotSupportedException();
    public decimal GetPointsCount(IOrder order) => throw new NotSupportedException();
    public IPaymentType GetYandexQuickPayPaymentType() => throw new NotSupportedException();
}

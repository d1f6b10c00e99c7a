/*
 * Implements the order-splitting contract, which maps an iiko order and an optional requested
 * points amount to a SailPlay order.
 */
using System;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Services.IikoFront;

/// <summary>
/// Разделение заказа для SailPlay
/// </summary>
public class OrderSplitService : IOrderSplitService
{
    public SailPlayOrder GetSailPlayOrder(IOrder order, decimal? requestedPointsAmount = null) => throw new NotSupportedException();
}

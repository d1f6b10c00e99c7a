// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — расширения службы операций терминала.
using System;
using System.Collections.Generic;
using Resto.Front.Api;
using Resto.Front.Api.Data.Assortment;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Exceptions;

namespace Plugin.Sdk.Extensions;

public static class OperationServiceExtensions
{
    public static IOrder TryGetOrderById(this IOperationService operations, Guid orderId)
    {
        try
        {
            return operations.GetOrderById(orderId);
        }
        catch (EntityNotFoundException)
        {
            return null;
        }
    }

    public static IReadOnlyList<ISimpleModifier> GetSimpleModifiers(this IOperationService operations, IProduct product) =>
        product?.SimpleModifiers ?? Array.Empty<ISimpleModifier>();

    public static IReadOnlyList<IGroupModifier> GetGroupModifiers(this IOperationService operations, IProduct product) =>
        product.GetGroupModifiers();

    public static IReadOnlyList<IGroupModifier> GetGroupModifiers(this IProduct product) =>
        product?.GroupModifiers ?? Array.Empty<IGroupModifier>();
}

using System;
using System.Linq;
using Clients.SailPlay.Models;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Services.IikoFront;

/// <summary>
/// Скидка SailPlay в заказе
/// </summary>
public class OrderDiscountService : IOrderDiscountService
{
    /// <summary>Название скидки SailPlay в iiko</summary>
    public string DiscountName => "SailPlay";

    /// <summary>Сумма скидки SailPlay, уже применённой в заказе</summary>
    public decimal GetOrderDiscount(IOrder order) =>
        order?.Discounts?.Where(d => d.DiscountType?.Name == DiscountName).Sum(d => d.DiscountSum) ?? 0m;

    /// <summary>Скидка, которую даёт расчёт SailPlay: списываемые баллы (1 балл = 1 рубль)</summary>
    public decimal GetSailPlayDiscount(IOrder order, CartData cart) => cart?.TotalDiscountPoints ?? 0m;

    /// <summary>
    /// These four members always throw NotSupportedException. Of this class, only DiscountName,
    /// GetOrderDiscount and GetSailPlayDiscount return values; the amount methods give 0 for a null
    /// order or cart.
    /// </summary>
    public void UpdateDiscount(IOrder order, CartData cartData, IOperationService operationService, bool forceUpdateForBill = false) => throw new NotSupportedException();
    public IDiscountType GetDiscountType() => throw new NotSupportedException();
    public void DeleteDiscount(IOrder order, IOperationService operationService) => throw new NotSupportedException();
    public IAppliedDiscountItem GetAppliedSailPlayDiscount(IOrder order) => throw new NotSupportedException();
}

/*
 * Contract for the order's SailPlay discount: read it, update it from cart data, or delete it.
 * forceUpdateForBill is an optional flag that is false by default. The mutating members take the
 * caller's operation service.
 */
using Clients.SailPlay.Models;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IOrderDiscountService
    {
        string DiscountName { get; }
        void UpdateDiscount(IOrder order, CartData cartData, IOperationService operationService, bool forceUpdateForBill = false);
        decimal GetOrderDiscount(IOrder order);
        IDiscountType GetDiscountType();
        void DeleteDiscount(IOrder order, IOperationService operationService);
        decimal GetSailPlayDiscount(IOrder order, CartData cart);
        IAppliedDiscountItem GetAppliedSailPlayDiscount(IOrder order);
    }
}

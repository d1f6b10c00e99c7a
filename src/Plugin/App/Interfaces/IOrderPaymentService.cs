/*
 * Contract exposing the discount, points and Yandex quick-pay payment types, and the discount and
 * point amounts on an order.
 */
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Payments;

namespace Plugin.App.Interfaces
{
    public interface IOrderPaymentService
    {
        decimal GetDiscountCount(IOrder order);

        IPaymentType GetDiscountPaymentType();
        IPaymentType GetPointPaymentType();
        decimal GetPointsCount(IOrder order);
        IPaymentType GetYandexQuickPayPaymentType();
    }
}

using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Extensions;

/// <summary>
/// Расширения заказа iiko
/// </summary>
public static class OrderExtensions
{
    /// <summary>Ключ внешних данных заказа: "true", пока заказ закрывается</summary>
    public const string ClosingKey = "order.closing";

    /// <summary>Заказ закрыт или закрывается (отметка во внешних данных)</summary>
    public static bool IsClosing(this IOrder order, ISafeExternalDataService safeExternalDataService) =>
        order != null && (order.Status == OrderStatus.Closed
                          || safeExternalDataService?.GetOrderExternalData(ClosingKey, order) == "true");
}

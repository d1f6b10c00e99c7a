/*
 * Contract for loyalty work on delivery orders. It applies loyalty, and finds or removes the
 * products that stand for a write-off or a promocode. The properties expose those product names
 * and the keys that record their removal status.
 */
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IDeliveryOrderCheckinService
    {
        void TryApplyLoyaltyToDelivery(IDeliveryOrder order);
        void DeleteProductFromOrder(string productName, IDeliveryOrder order);
        string GetPromocodeFromProduct(IDeliveryOrder order);
        bool HasWriteoffProduct(IDeliveryOrder order);
        string WriteOffProductRemovalStatusKey { get; }
        string PromocodeProductRemovalStatusKey { get; }
        string WriteOffProductName { get; }
        string PromocodeProductName { get; }
    }
}

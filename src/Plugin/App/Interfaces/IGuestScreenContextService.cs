/*
 * Contract with a registration step and a context update that takes an order.
 */
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IGuestScreenContextService
    {
        void Register();
        void UpdateContext(IOrder order);
    }
}

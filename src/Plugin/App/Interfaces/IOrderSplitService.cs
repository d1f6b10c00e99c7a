/*
 * Builds a SailPlayOrder from an order, with an optional requested points amount.
 */
using Plugin.App.Models;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface IOrderSplitService
    {
        SailPlayOrder GetSailPlayOrder(IOrder order, decimal? requestedPointsAmount = null);
    }
}

/*
 * Contract producing OrderAttributes for one order, with optional requested points. It can also
 * build them for a set of split orders together with the SailPlayOrder of the kind
 * IOrderSplitService returns.
 */
using System.Collections.Generic;
using Clients.SailPlay.Params;
using Plugin.App.Models;
using Plugin.App.Services.SailPlay;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface ISailPlayAttributesService
    {
        OrderAttributes GetOrderAttributes(IOrder order, decimal? requestedPointsAmount = null);

        OrderAttributes GetSplitOrderAttributes(ICollection<IOrder> orders, SailPlayOrder sailPlayOrder);
    }
}

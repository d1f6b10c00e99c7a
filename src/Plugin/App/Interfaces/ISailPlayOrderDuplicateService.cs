/*
 * Contract that fetches a purchase by its SailPlay order number and copies it into an order by
 * adding its items as product positions. The operation service and view manager are optional on
 * DuplicateSailPlayOrder but have no default when adding positions.
 */
using System.Collections.Generic;
using Clients.SailPlay.ResponceContent;
using Plugin.App.Services.SailPlay;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.UI;

namespace Plugin.App.Interfaces
{
    public interface ISailPlayOrderDuplicateService
    {
        void AddProductPositions(IOperationService operationService, List<SailPlayOrderDuplicateService.SailPlayItem> sailPlayItems, IOrder order);
        void DuplicateSailPlayOrder(IOrder order, string spOrderNum, IOperationService operationService = null, IViewManager viewManager = null);
        PurchaseResponceContent GetPurchase(string spOrderNum);
    }
}

/*
 * Contract for exchanging an order's loyalty data with SailPlay. It returns calculation results
 * and their parameters, with optional points and request timeout values, and has a calculation
 * cache cleared per order. It also sends and deletes the purchase, and keeps provisional points
 * per order. Payments are synced through an operation service that the caller supplies.
 */
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using Plugin.App.Models.SailPlay;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace Plugin.App.Interfaces
{
    public interface ILoyaltySailPlayService
    {
        CalcData GetCalc(IOrder order, decimal? points = null, int? forceRequestTimeout = null);

        Dictionary<CalcParam, object> GetCalcParameters(IOrder order, decimal? points = null);

        void ClearCalcCache(IOrder order);

        List<PreferenceItem> GetPreference(KeyValuePair<UserIdParam, object> userIdParam);

        decimal GetPointsMax(IOrder order, int? forceRequestTimeout = null);

        DeletedPurchaseResponceContent DeleteOrder(IOrder order);

        PurchaseResponceContent SendOrder(IOrder order);

        decimal GetProvisionalPoints(IOrder order);

        void ClearProvisionalPoints(IOrder order);

        void AddProvisionalPoints(decimal points, IOrder order);

        void AddOrUpdatePayments(IOrder order, IOperationService operationService);
    }
}

/*
 * Builds SailPlay purchase calculations from an order and stores, per order, the points a guest
 * plans to spend. GetCalcParameters identifies the guest by phone or card through the order user
 * service and turns each positive-amount item into a cart position. GetCalc sends these parameters
 * and returns the response data whatever its status, logging a warning when the status is not
 * Success. Provisional points live in the app cache under a prefix joined with the order id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using Microsoft.Extensions.Caching.Memory;
using Plugin.App.Interfaces;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;

namespace Plugin.App.Services.SailPlay;

/// <summary>
/// Расчёт лояльности SailPlay по заказу и баллы, которые гость собирается списать
/// </summary>
public class LoyaltySailPlayService : ILoyaltySailPlayService
{
    /// <summary>
    /// Joined with the order id, so each order has its own cache entry for provisional points.
    /// </summary>
    private const string ProvisionalPointsKeyPrefix = "sp-provisional-points:";
    private readonly IPurchaseClient _purchaseClient;
    private readonly IOrderUserService _orderUserService;
    private readonly IAppCache _appCache;
    private readonly ILogger _logger;

    public LoyaltySailPlayService(IPurchaseClient purchaseClient, IOrderUserService orderUserService, IAppCache appCache, ILogger logger)
    {
        _purchaseClient = purchaseClient;
        _orderUserService = orderUserService;
        _appCache = appCache;
        _logger = logger;
    }

    /// <summary>Расчёт корзины заказа в SailPlay</summary>
    public CalcData GetCalc(IOrder order, decimal? points = null, int? forceRequestTimeout = null)
    {
        // The data is returned even when Status is not Success, so callers must check it. A null
        // response gives null.
        var data = _purchaseClient.Calc(GetCalcParameters(order, points))?.Data;
        if (data?.Status != ResponceStatus.Success)
        {
            _logger.Warning("[Calc] Расчёт заказа №{Number} не получен: {Message}", order?.Number, data?.Message);
        }

        return data;
    }

    /// <summary>Параметры расчёта: гость (телефон, иначе карта), позиции по цене с модификаторами, баллы</summary>
    public Dictionary<CalcParam, object> GetCalcParameters(IOrder order, decimal? points = null)
    {
        var parameters = new Dictionary<CalcParam, object>();
        var phone = _orderUserService.GetUserPhone(order);
        var card = _orderUserService.GetUserCard(order);
        // The phone wins over the card. With neither present, the User key is left out of the
        // parameters.
        if (!string.IsNullOrWhiteSpace(phone))
        {
            parameters[CalcParam.User] = new KeyValuePair<UserIdParam, object>(UserIdParam.Phone, phone);
        }
        else if (!string.IsNullOrWhiteSpace(card))
        {
            parameters[CalcParam.User] = new KeyValuePair<UserIdParam, object>(UserIdParam.OriginUserId, card);
        }

        // Items with zero or negative amount are dropped before numbering, so Num runs 1, 2, 3
        // over the remaining items only. Price is the unit price from the result sum: ResultSum
        // 300 with Amount 2 gives 150.
        parameters[CalcParam.Positions] = (order?.Items ?? new List<IOrderItem>())
            .Where(i => i.Amount > 0)
            .Select((item, index) => new PurchaseCartPosition
            {
                Num = index + 1,
                Product = new PurchaseProduct { Sku = item.Product?.Number },
                Quantity = item.Amount,
                Price = item.ResultSum / item.Amount
            })
            .ToList();

        // The Points key is present only when a value is passed.
        if (points.HasValue)
        {
            parameters[CalcParam.Points] = points.Value;
        }

        return parameters;
    }

    /// <summary>
    /// Reads the points stored for this order id. With no entry, LazyCache's Get returns the
    /// default value, 0.
    /// </summary>
    public decimal GetProvisionalPoints(IOrder order) => _appCache.Get<decimal>(ProvisionalPointsKeyPrefix + order.Id);

    /// <summary>Запоминает баллы, которые гость собирается списать в заказе</summary>
    public void AddProvisionalPoints(decimal points, IOrder order) =>
        _appCache.Add(ProvisionalPointsKeyPrefix + order.Id, points, new MemoryCacheEntryOptions());

    public void ClearCalcCache(IOrder order) => throw new NotSupportedException();
    public List<PreferenceItem> GetPreference(KeyValuePair<UserIdParam, object> userIdParam) => throw new NotSupportedException();
    public decimal GetPointsMax(IOrder order, int? forceRequestTimeout = null) => throw new NotSupportedException();
    public DeletedPurchaseResponceContent DeleteOrder(IOrder order) => throw new NotSupportedException();
    public PurchaseResponceContent SendOrder(IOrder order) => throw new NotSupportedException();
    public void ClearProvisionalPoints(IOrder order) => throw new NotSupportedException();
    public void AddOrUpdatePayments(IOrder order, IOperationService operationService) => throw new NotSupportedException();
}

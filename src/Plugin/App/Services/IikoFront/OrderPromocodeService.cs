/*
 * Keeps an order's promocodes as one list of strings in the order's external data, under a single
 * key, and checks codes against SailPlay. AddPromocode reads the list and skips blank codes and
 * codes already present. Otherwise it appends the trimmed code and writes the whole list back.
 * CheckPromocode turns the SailPlay lookup into a status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Plugin.App.Enums;
using Plugin.App.Interfaces;
using Plugin.Sdk.Interfaces;
using Resto.Front.Api.Data.Orders;
using Serilog;

namespace Plugin.App.Services.IikoFront;

/// <summary>
/// Промокоды заказа: проверка в SailPlay и список во внешних данных заказа
/// </summary>
public class OrderPromocodeService : IOrderPromocodeService
{
    /// <summary>
    /// The external-data key for the list. Orders store their promocodes under this exact string.
    /// </summary>
    private const string PromocodesKey = "sailplay.promocodes";
    private readonly IPromocodeClient _promocodeClient;
    private readonly IExternalDataService _externalDataService;
    private readonly ILogger _logger;

    public OrderPromocodeService(IPromocodeClient promocodeClient, IExternalDataService externalDataService, ILogger logger)
    {
        _promocodeClient = promocodeClient;
        _externalDataService = externalDataService;
        _logger = logger;
    }

    /// <summary>Добавляет промокод в заказ (повтор не добавляется)</summary>
    public void AddPromocode(IOrder order, string promocode)
    {
        var promocodes = GetPromocodes(order);
        // The check uses the trimmed code and ignores case, so " Sale " and "sale" count as the
        // same code.
        if (string.IsNullOrWhiteSpace(promocode) || promocodes.Contains(promocode.Trim(), StringComparer.OrdinalIgnoreCase))
        {
            return;
        }

        // The whole list is written back, because the external data holds the list as one value
        // under the key.
        promocodes.Add(promocode.Trim());
        SetPromocodes(order, promocodes);
        _logger.Information("[Promocode] Промокод {Promocode} добавлен в заказ №{Number}", promocode, order.Number);
    }

    /// <summary>
    /// A null list is written as an empty one.
    /// </summary>
    public void SetPromocodes(IOrder order, List<string> promocodes) =>
        _externalDataService.SetOrderExternalData(PromocodesKey, promocodes ?? new List<string>(), order);

    public string GetLastPromocode(IOrder order) => throw new NotSupportedException();

    /// <summary>
    /// Missing data yields a new empty list, so callers can add to the result without a null check.
    /// </summary>
    public List<string> GetPromocodes(IOrder order) =>
        _externalDataService.GetOrderExternalData<List<string>>(PromocodesKey, order) ?? new List<string>();

    /// <summary>Ok — можно применить, NotFound — нет в SailPlay, NotAvailable — недоступен</summary>
    public PromocodeStatus CheckPromocode(string promocode, string phone = null)
    {
        var info = GetPromocodeInfo(promocode, phone);
        // Example: a code SailPlay returns with IsAvailable false gives NotAvailable. A null or
        // non-Success response gives NotFound.
        return info == null ? PromocodeStatus.NotFound : info.IsAvailable ? PromocodeStatus.Ok : PromocodeStatus.NotAvailable;
    }

    /// <summary>Промокод из SailPlay; null — не найден</summary>
    public Promocode GetPromocodeInfo(string promocode, string phone = null)
    {
        if (string.IsNullOrWhiteSpace(promocode))
        {
            return null;
        }

        // A null response, null data or any status other than Success is treated as not found.
        var data = _promocodeClient.GetPromocode(promocode)?.Data;
        return data?.Status == ResponceStatus.Success ? data : null;
    }
}

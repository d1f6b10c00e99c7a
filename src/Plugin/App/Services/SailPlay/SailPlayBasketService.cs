/*
 * Pushes the terminal's product groups and products to the SailPlay basket, sending only items
 * that changed since the last accepted send. Each item is serialized to JSON as a fingerprint and
 * compared with the fingerprint cached under a prefix plus its sku. Fingerprints are cached only
 * after SailPlay reports success, so a rejected batch is sent again in full on the next call. The
 * brand name follows the same rule through one cache key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Clients.SailPlay.Enums;
using Clients.SailPlay.Interfaces;
using Clients.SailPlay.Models;
using Clients.SailPlay.ResponceContent;
using LazyCache;
using Microsoft.Extensions.Caching.Memory;
using Newtonsoft.Json;
using Plugin.App.Interfaces;
using Plugin.App.Models;
using Plugin.App.Models.Configs;
using Plugin.Sdk.Services;
using RestSharp;
using Resto.Front.Api;
using Serilog;

namespace Plugin.App.Services.SailPlay;

/// <summary>
/// Отправка номенклатуры терминала в корзину SailPlay (только изменившиеся группы и продукты)
/// </summary>
public class SailPlayBasketService : ISailPlayBasketService
{
    private readonly IOperationService _operationService;
    private readonly IBasketClient _basketClient;
    private readonly RemoteConfigurationService<SailPlayPluginConfig> _configurationService;
    private readonly IAppCache _appCache;
    private readonly ILogger _logger;

    public SailPlayBasketService(IOperationService operationService, IBasketClient basketClient,
        RemoteConfigurationService<SailPlayPluginConfig> configurationService, IAppCache appCache, ILogger logger)
    {
        _operationService = operationService;
        _basketClient = basketClient;
        _configurationService = configurationService;
        _appCache = appCache;
        _logger = logger;
    }

    /// <summary>
    /// Missing send settings give a default instance, so callers never get null.
    /// </summary>
    public ProductSendSettings GetSendingSettings() => _configurationService.Get().ProductSendSettings ?? new ProductSendSettings();

    /// <summary>Отправляет бренд из настроек, если он задан и изменился с прошлой отправки</summary>
    public void UpdateBrandName()
    {
        // A blank brand is never sent. A brand equal to the cached value is skipped.
        var brand = GetSendingSettings().BrandName;
        if (string.IsNullOrWhiteSpace(brand) || _appCache.Get<string>(Constants.BrandKey) == brand)
        {
            return;
        }

        // The brand is cached only after SailPlay accepts it, so a rejected brand is tried again
        // on the next call.
        if (Sent(_basketClient.AddBrand(brand), "бренд"))
        {
            _appCache.Add(Constants.BrandKey, brand, new MemoryCacheEntryOptions());
        }
    }

    public void SendNomenclature()
    {
        // On every nomenclature send, the brand goes out before groups and products.
        UpdateBrandName();

        // A group's sku is its id as a string. ParentSku is null for top-level groups.
        var categories = Changed(_operationService.GetProductGroups().Select(g => new BasketCategory
        {
            Sku = g.Id.ToString(),
            Name = g.Name,
            ParentSku = g.Parent?.Id.ToString()
        }), Constants.SailPlayBasketCategoryFingerprintKeyPrefix, c => c.Sku);
        // Products without a Number are left out, because Number serves as their sku. CategorySku
        // is the parent group's id, matching the group skus above.
        var products = Changed(_operationService.GetProducts().Where(p => !string.IsNullOrWhiteSpace(p.Number)).Select(p => new BasketProduct
        {
            Sku = p.Number,
            Name = p.Name,
            Price = p.Price,
            CategorySku = p.Parent?.Id.ToString()
        }), Constants.SailPlayBasketProductFingerprintKeyPrefix, p => p.Sku);

        // Example: a group renamed since the last accepted send serializes differently from its
        // cached fingerprint and is resent, while an unchanged group is skipped. Products are sent
        // even if the category batch fails. Each batch is one request.
        if (categories.Count > 0 && Sent(_basketClient.AddCategories(categories.Select(x => x.Item).ToList()), "категории"))
        {
            Remember(categories);
        }

        if (products.Count > 0 && Sent(_basketClient.AddProducts(products.Select(x => x.Item).ToList()), "продукты"))
        {
            Remember(products);
        }

        // The counts are the changed items found, logged whether or not SailPlay accepted them.
        _logger.Information("[Basket] Отправлено категорий: {Categories}, продуктов: {Products}", categories.Count, products.Count);
    }

    /// <summary>Элементы, отпечаток (JSON) которых отличается от отправленного ранее</summary>
    private List<(T Item, string Key, string Fingerprint)> Changed<T>(IEnumerable<T> items, string prefix, Func<T, string> sku) =>
        items.Select(x => (Item: x, Key: prefix + sku(x), Fingerprint: JsonConvert.SerializeObject(x)))
            .Where(x => _appCache.Get<string>(x.Key) != x.Fingerprint)
            .ToList();

    /// <summary>
    /// Stores each fingerprint with default entry options, which set no expiration.
    /// </summary>
    private void Remember<T>(List<(T Item, string Key, string Fingerprint)> items) =>
        items.ForEach(x => _appCache.Add(x.Key, x.Fingerprint, new MemoryCacheEntryOptions()));

    /// <summary>
    /// Success means a response whose data has Status Success. Otherwise the SailPlay message, or
    /// else the transport error message, is logged and false is returned.
    /// </summary>
    private bool Sent(RestResponse<BaseResponceContent> response, string what)
    {
        if (response?.Data?.Status == ResponceStatus.Success)
        {
            return true;
        }

        _logger.Error("[Basket] SailPlay не принял {What}: {Message}", what, response?.Data?.Message ?? response?.ErrorMessage);
        return false;
    }
}

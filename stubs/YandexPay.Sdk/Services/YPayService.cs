// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — токен Яндекс Пэй во внешних данных заказа.
using Plugin.Sdk.Extensions;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models.CacheOptions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Serilog;
using YandexPay.Sdk.Interfaces;

namespace YandexPay.Sdk.Services;

public sealed class YPayService : IYPayService
{
    private const string TokenKey = "ypay.token";

    public const string TokenClientIdKey = "ypay.token.client_id";

    private readonly IExternalDataService _externalDataService;
    private readonly ILogger _logger;

    public YPayService(IExternalDataService externalDataService, ILogger logger)
    {
        _externalDataService = externalDataService;
        _logger = logger;
    }

    public void StartSession(IOrder order, string token, IOperationService operationService, bool isPublic)
    {
        order = operationService?.TryGetOrderById(order.Id) ?? order;
        _externalDataService.SetOrderExternalData(TokenKey, token, order, new ExternalDataCacheOptions { IsPublic = isPublic });
        _logger.Information("[YPay] Заказ {Number}: токен гостя сохранён", order.Number);
    }

    public void RemoveYToken(IOrder order, bool isPublic, IOperationService operationService)
    {
        order = operationService?.TryGetOrderById(order.Id) ?? order;
        if (_externalDataService.GetOrderExternalData(TokenKey, order) == null) return;
        _externalDataService.DeleteOrderExternalData(TokenKey, order);
        _externalDataService.DeleteOrderExternalData(TokenClientIdKey, order);
        _logger.Information("[YPay] Заказ {Number}: токен гостя удалён", order.Number);
    }
}

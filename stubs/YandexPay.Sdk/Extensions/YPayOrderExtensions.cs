// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — расширения заказа для Яндекс Пэй.
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models.CacheOptions;
using Resto.Front.Api.Data.Orders;
using YandexPay.Sdk.Services;

namespace YandexPay.Sdk.Extensions;

public static class YPayOrderExtensions
{
    public static void SetTokenClientId(this IOrder order, string clientId, IExternalDataService externalDataService) =>
        externalDataService.SetOrderExternalData(YPayService.TokenClientIdKey, clientId, order,
            new ExternalDataCacheOptions { IsPublic = true });
}

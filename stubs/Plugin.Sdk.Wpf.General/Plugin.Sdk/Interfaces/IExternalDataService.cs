// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — внешние данные заказа.
using Plugin.Sdk.Models.CacheOptions;
using Resto.Front.Api.Data.Orders;

namespace Plugin.Sdk.Interfaces;

public interface IExternalDataService : ISafeExternalDataService
{
    void SetOrderExternalData<T>(string key, T value, IOrder order, ExternalDataCacheOptions options = null);

    void DeleteOrderExternalData(string key, IOrder order);
}

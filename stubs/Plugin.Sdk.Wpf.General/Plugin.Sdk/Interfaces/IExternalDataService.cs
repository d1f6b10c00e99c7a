// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — внешние данные заказа.
using Plugin.Sdk.Models.CacheOptions;
using Resto.Front.Api.Data.Orders;

namespace Plugin.Sdk.Interfaces;

/// <summary>Внешние данные (ключ — значение) заказа терминала.</summary>
public interface IExternalDataService : ISafeExternalDataService
{
    /// <summary>Параметры записи, когда вызывающий их не задал.</summary>
    ExternalDataCacheOptions DefaultExternalDataCacheOptions { get; set; }

    /// <summary>Записывает значение; строка хранится как есть, прочее — JSON.</summary>
    void SetOrderExternalData<T>(string key, T value, IOrder order, ExternalDataCacheOptions options = null);

    void DeleteOrderExternalData(string key, IOrder order);
}

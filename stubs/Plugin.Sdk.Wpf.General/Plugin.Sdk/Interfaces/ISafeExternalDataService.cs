// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — чтение внешних данных заказа без исключений.
using Resto.Front.Api.Data.Orders;

namespace Plugin.Sdk.Interfaces;

/// <summary>Чтение внешних данных заказа; при любой ошибке — null/default.</summary>
public interface ISafeExternalDataService
{
    string GetOrderExternalData(string key, IOrder order);

    /// <summary>Значение, записанное как JSON.</summary>
    T GetOrderExternalData<T>(string key, IOrder order);
}

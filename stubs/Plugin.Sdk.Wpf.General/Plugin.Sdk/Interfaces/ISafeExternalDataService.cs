// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — чтение внешних данных заказа без исключений.
using Resto.Front.Api.Data.Orders;

namespace Plugin.Sdk.Interfaces;

public interface ISafeExternalDataService
{
    string GetOrderExternalData(string key, IOrder order);

    T GetOrderExternalData<T>(string key, IOrder order);
}

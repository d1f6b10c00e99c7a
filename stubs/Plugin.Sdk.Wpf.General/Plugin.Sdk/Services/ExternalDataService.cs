// Стенд: библиотека производителя Plugin.Sdk (не раздаётся) — внешние данные заказа через сессию редактирования терминала.
using System;
using Newtonsoft.Json;
using Plugin.Sdk.Interfaces;
using Plugin.Sdk.Models.CacheOptions;
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.Data.Security;
using Serilog;

namespace Plugin.Sdk.Services;

public class ExternalDataService : IExternalDataService
{
    private readonly IOperationService _operations;
    private readonly ICredentials _credentials;
    private readonly ILogger _logger;

    public ExternalDataService(IOperationService operations, ICredentials credentials, ILogger logger)
    {
        _operations = operations;
        _credentials = credentials;
        _logger = logger;
    }

    public ExternalDataCacheOptions DefaultExternalDataCacheOptions { get; set; } = new();

    public void SetOrderExternalData<T>(string key, T value, IOrder order, ExternalDataCacheOptions options = null)
    {
        var text = value as string ?? JsonConvert.SerializeObject(value);
        var session = _operations.CreateEditSession();
        session.AddOrderExternalData(key, text, (options ?? DefaultExternalDataCacheOptions)?.IsPublic ?? false, order);
        _operations.SubmitChanges(session, _credentials);
    }

    public void DeleteOrderExternalData(string key, IOrder order)
    {
        var session = _operations.CreateEditSession();
        session.DeleteOrderExternalData(key, order);
        _operations.SubmitChanges(session, _credentials);
    }

    public string GetOrderExternalData(string key, IOrder order)
    {
        try
        {
            return _operations.TryGetOrderExternalDataByKey(order, key);
        }
        catch (Exception e)
        {
            _logger.Warning("Не удалось прочитать внешние данные {Key} заказа {Id}: {Message}", key, order?.Id, e.Message);
            return null;
        }
    }

    public T GetOrderExternalData<T>(string key, IOrder order)
    {
        var text = GetOrderExternalData(key, order);
        if (text == null) return default;
        if (typeof(T) == typeof(string)) return (T)(object)text;
        try
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
        catch (JsonException)
        {
            return default;
        }
    }
}

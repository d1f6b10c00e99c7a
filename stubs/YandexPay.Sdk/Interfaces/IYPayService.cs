// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — сессия оплаты Яндекс Пэй у заказа.
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace YandexPay.Sdk.Interfaces;

/// <summary>Токен оплаты Яндекс Пэй у заказа.</summary>
public interface IYPayService
{
    /// <summary>Запоминает токен гостя во внешних данных заказа.</summary>
    void StartSession(IOrder order, string token, IOperationService operationService, bool isPublic);

    /// <summary>Удаляет токен гостя из внешних данных заказа.</summary>
    void RemoveYToken(IOrder order, bool isPublic, IOperationService operationService);
}

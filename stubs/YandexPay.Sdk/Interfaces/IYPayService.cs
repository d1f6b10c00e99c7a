// Стенд: библиотека производителя YandexPay.Sdk (не раздаётся) — сессия оплаты Яндекс Пэй у заказа.
using Resto.Front.Api;
using Resto.Front.Api.Data.Orders;

namespace YandexPay.Sdk.Interfaces;

public interface IYPayService
{
    void StartSession(IOrder order, string token, IOperationService operationService, bool isPublic);

    void RemoveYToken(IOrder order, bool isPublic, IOperationService operationService);
}

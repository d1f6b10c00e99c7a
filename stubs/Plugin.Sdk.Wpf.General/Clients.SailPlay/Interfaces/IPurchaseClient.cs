// Стенд: клиент SailPlay (сервер недоступен) — покупки и расчёт корзины.
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

/// <summary>Покупки SailPlay и расчёт корзины.</summary>
public interface IPurchaseClient
{
    RestResponse<PurchaseResponceContent> GetPurchase(string orderNum);

    /// <summary>Расчёт корзины по параметрам (см. <see cref="CalcParam"/>).</summary>
    RestResponse<CalcData> Calc(Dictionary<CalcParam, object> parameters);
}

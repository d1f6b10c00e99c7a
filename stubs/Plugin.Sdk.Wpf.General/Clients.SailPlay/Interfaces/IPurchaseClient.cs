// Стенд: клиент SailPlay (сервер недоступен) — покупки и расчёт корзины.
using System.Collections.Generic;
using Clients.SailPlay.Models;
using Clients.SailPlay.Params;
using Clients.SailPlay.ResponceContent;
using RestSharp;

namespace Clients.SailPlay.Interfaces;

public interface IPurchaseClient
{
    RestResponse<PurchaseResponceContent> GetPurchase(string orderNum);

    RestResponse<CalcData> Calc(Dictionary<CalcParam, object> parameters);
}
